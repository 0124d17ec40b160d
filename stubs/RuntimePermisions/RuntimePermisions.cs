// Stand-in for the Android runtime-permission plug-in (RuntimePermisions): no permission is ever
// granted and no request is answered.
using System;

public static class RuntimePermisions
{
	public enum NoodleAndroidPermission
	{
		WRITE_EXTERNAL_STORAGE
	}

	public enum Message
	{
		IAP
	}

	// Never raised: there is no permission prompt here.
	public static event Action<bool> PermissionRequestCallback;

	public static bool HasPermision() { return false; }

	public static void GrantPermission(NoodleAndroidPermission permission) { }

	public static void GrantPermissionMessage(NoodleAndroidPermission permission, Message message) { }
}
