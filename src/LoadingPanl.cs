/*
 * Works as a loading overlay. On Start it flags ADS_Center as showing, resumes time, mutes audio
 * and shows the big native ad. Destroying it undoes each step and shows EndBanner. With a
 * non-negative LoadTime, the object destroys itself after that delay.
 */
using UnityEngine;

public class LoadingPanl : MonoBehaviour
{
	public BannerType EndBanner = BannerType.ShowBannerBottom;
	[Header ("加载时间，负数取消自动关闭时间")]
	public float LoadTime = -1;

	void Start ()
	{
		ADS_Center.Instance.isShow = true;
		Time.timeScale = 1;
		AudioListener.volume = 0;
		CytarenSdk.Instance.ShowBigNativeBottom ();
		Debug.Log (string.Format ("<color=green>{0}</color>", "CytarenSdk_ShowBigNativeBottom"));
		if (LoadTime >= 0)
			Invoke ("CloseLoading", LoadTime);
	}

	void CloseLoading ()
	{
		Destroy (this.gameObject);
	}

	void OnDestroy ()
	{
		ADS_Center.Instance.isShow = false;
		AudioListener.volume = 1;
		CytarenSdk.Instance.CloseBigNative ();
		CytarenSdk.Instance.LoadBigNativeNormal ();
		ADS_Center.Instance.ShowBanner (EndBanner);
	}
}
