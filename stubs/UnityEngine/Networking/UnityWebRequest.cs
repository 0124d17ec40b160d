// Stand-in for the Unity engine: the UnityEngine.Networking namespace (the game imports it but calls none of its members).
namespace UnityEngine.Networking
{
    public class UnityWebRequest
    {
    }
}
