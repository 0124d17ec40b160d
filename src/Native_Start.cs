/*
 * On enable it resumes the time scale, mutes audio and shows the big bottom native ad.
 */
using UnityEngine;

public class Native_Start : MonoBehaviour
{
	void OnEnable ()
	{
		Time.timeScale = 1;
		AudioListener.volume = 0;
		CytarenSdk.Instance.ShowBigNativeBottom ();
		Debug.Log (string.Format ("<color=green>{0}</color>", "CytarenSdk_ShowBigNativeBottom"));
	}
}
