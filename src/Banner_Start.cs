/*
 * Requests StartBanner through ADS_Center, except when the current SDK type is the one excluded
 * below.
 */
using UnityEngine;

public class Banner_Start : MonoBehaviour
{
	[Header ("主界面是否为一个独立场景   true:使用start    false:使用OnEnable")]
	public bool Main_isScene;
	[Header ("")]
	public BannerType StartBanner = BannerType.ShowBannerBottom;

	void Start ()
	{															
		// Main_isScene picks the callback that acts. Start fires once per scene load and OnEnable
		// on every activation, so only one of them ever shows the banner.
		if (!Main_isScene)
			return;
		if (CytarenSdk.Instance.CurrentSdkType != AdSdkType.OPPO)
			ADS_Center.Instance.ShowBanner (StartBanner);
	}

	void OnEnable ()
	{
		if (Main_isScene)
			return;
		if (CytarenSdk.Instance.CurrentSdkType != AdSdkType.OPPO)
			ADS_Center.Instance.ShowBanner (StartBanner);
	}
}
