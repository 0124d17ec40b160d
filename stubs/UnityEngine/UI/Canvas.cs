// Stand-in for the Unity engine: Canvas (a UI root; nothing is drawn) and ICanvasRaycastFilter.
namespace UnityEngine
{
	public class Canvas : Behaviour { }

	public interface ICanvasRaycastFilter
	{
		bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
	}
}
