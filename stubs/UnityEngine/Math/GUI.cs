// Stand-in for the Unity engine: the immediate-mode GUI and gizmo drawing (Gizmos, GUI, GUISkin, GUITexture); nothing is drawn.
namespace UnityEngine
{
    public static class Gizmos
    {
        public static Color color = Color.white;

        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    public static class GUI
    {
        public static Color color = Color.white;

        public static void Label(Rect position, string text) { }
    }

    public sealed class GUISkin : Object
    {
    }

    public sealed class GUITexture : Behaviour
    {
    }
}
