/*
 * Uses the same gating as the quit button: with ads on and either one of three SDK types or the
 * Windows editor, the button opens ShowYinSiContents. Otherwise it is hidden, and OnDestroy
 * removes the listener.
 */
using UnityEngine;
using UnityEngine.UI;

public class Button_YinSi : MonoBehaviour
{
	void Start ()
	{
		if (!CytarenSdk.IsNoAds && (CytarenSdk.Instance.CurrentSdkType == AdSdkType.OPPO ||
		    CytarenSdk.Instance.CurrentSdkType == AdSdkType.VIVO || CytarenSdk.Instance.CurrentSdkType == AdSdkType.MOMOYU || Application.platform == RuntimePlatform.WindowsEditor))
			this.GetComponent<Button> ().onClick.AddListener (ShowYinsi);
		else
			this.gameObject.SetActive (false);
	}

	void ShowYinsi ()
	{
		CytarenSdk.Instance.ShowYinSiContents ();
	}

	void OnDestroy ()
	{
		this.GetComponent<Button> ().onClick.RemoveListener (ShowYinsi);
	}
}
