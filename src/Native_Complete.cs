/*
 * While active, it keeps time running, mutes audio and shows the big bottom native ad. On disable
 * it restores volume, closes and reloads the native ad and shows EndBanner. A non-negative
 * LoadTime deactivates the object after that many seconds; for example, 2 gives a two-second
 * panel.
 */
using UnityEngine;

public class Native_Complete : MonoBehaviour
{
	public BannerType EndBanner = BannerType.ShowBannerBottom;
	[Header ("加载时间，负数取消自动关闭时间")]
	public float LoadTime = -1;

	void OnEnable ()
	{
		Time.timeScale = 1;
		AudioListener.volume = 0;
		CytarenSdk.Instance.ShowBigNativeBottom ();
		Debug.Log (string.Format ("<color=green>{0}</color>", "CytarenSdk_ShowBigNativeBottom"));
		if (LoadTime >= 0)
			Invoke ("CloseLoading", LoadTime);
	}

	void CloseLoading ()
	{
		this.gameObject.SetActive (false);
	}

	void OnDisable ()
	{
		AudioListener.volume = 1;
		CytarenSdk.Instance.CloseBigNative ();
		CytarenSdk.Instance.LoadBigNativeNormal ();
		ADS_Center.Instance.ShowBanner (EndBanner);
	}
}
