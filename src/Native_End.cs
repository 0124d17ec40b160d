/*
 * On disable it restores audio, closes and reloads the big native ad, and shows the bottom banner
 * if EndShowBanner is set.
 */
using UnityEngine;

public class Native_End : MonoBehaviour
{
	public bool EndShowBanner = true;

	void OnDisable ()
	{
		AudioListener.volume = 1;
		CytarenSdk.Instance.CloseBigNative ();
		CytarenSdk.Instance.LoadBigNativeNormal ();
		if (EndShowBanner)
			CytarenSdk.Instance.ShowBannerBottom ();
	}
}
