// Stand-in for the Unity engine: UnityException and RectTransformUtility.
using System;

namespace UnityEngine
{
	public class UnityException : Exception { }

	public static class RectTransformUtility
	{
		/// <summary>A screen point in the rectangle's local plane (UI placement is plain data: screen units, no canvas scaling).</summary>
		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			Vector3 world = cam == null ? (Vector3)screenPoint : cam.ScreenToWorldPoint(screenPoint);
			localPoint = rect.InverseTransformPoint(world);
			return true;
		}
	}
}
