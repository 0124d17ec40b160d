// Stand-in for the editor helper IconManager (scene-view icons on objects): nothing is shown here.
using UnityEngine;

public static class IconManager
{
	public enum LabelIcon
	{
		Gray
	}

	public static void SetIcon(GameObject gObj, LabelIcon icon) { }

	public static void RemoveIcon(GameObject gObj) { }
}
