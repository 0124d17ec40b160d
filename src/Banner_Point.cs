/*
 * Shows EndBanner while this object is active and closes the banner once it is disabled.
 */
using UnityEngine;

public class Banner_Point : MonoBehaviour
{
	public BannerType EndBanner = BannerType.ShowBannerBottom;

	void OnEnable ()
	{
		ADS_Center.Instance.ShowBanner (EndBanner);
	}

	void OnDisable ()
	{
		CytarenSdk.Instance.CloseBanner ();
	}
}
