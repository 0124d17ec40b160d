// Stand-in for the ad vendor's LogUtils (called only in Android builds): writes to the engine's log.
using UnityEngine;

public static class LogUtils
{
	public static void Log(string message) { Debug.Log(message); }
}
