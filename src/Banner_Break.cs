/*
 * Closes the banner while this object is active and shows EndBanner once it is disabled.
 */
using UnityEngine;

public class Banner_Break : MonoBehaviour
{
	public BannerType EndBanner = BannerType.ShowBannerBottom;

	void OnEnable ()
	{
		CytarenSdk.Instance.CloseBanner ();
	}

	void OnDisable ()
	{
		ADS_Center.Instance.ShowBanner (EndBanner);
	}
}
