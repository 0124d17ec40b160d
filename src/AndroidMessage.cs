/*
 * Static helpers for a permission message dialog and for requesting write-storage permission
 * through RuntimePermisions.
 */
using UnityEngine;
using System;


public class AndroidMessage : MonoBehaviour {

	public static void CallStatic(string methodName, params object[] args)
	{
		try {
			var pluginClassName = "unityplugins.noodlecake.com.NoodlePermissionGranter";
		}
		catch(Exception e)
		{
			Debug.LogWarning(e.Message);		
		}
	}


	public static void showDialog (string title, string message, string button) {
		Debug.Log("Version "+GetSDKInt());

		// GetSDKInt returns 0, so this branch runs and passes the title, message and button text
		// to CallStatic.
		if(GetSDKInt()<=23)
		{
			CallStatic("CallMessage", new object[]{title, message, button});	
		}else{
			OnMessagePopUpCallBackStatic();
		}
	}

	/// <summary>
	/// Static counterpart of OnMessagePopUpCallBack: both log and request WRITE_EXTERNAL_STORAGE.
	/// </summary>
	public static void OnMessagePopUpCallBackStatic()
	{
		Debug.Log("message callback");
        RuntimePermisions.GrantPermission(RuntimePermisions.NoodleAndroidPermission.WRITE_EXTERNAL_STORAGE);        
	}


    public void OnMessagePopUpCallBack()
    {
        Debug.Log("message callback");
        RuntimePermisions.GrantPermission(RuntimePermisions.NoodleAndroidPermission.WRITE_EXTERNAL_STORAGE);
    }

    public static int GetSDKInt(){
		return 0;
	}
}
