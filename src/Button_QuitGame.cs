/*
 * Hooks this button to the SDK's OnQuitGame when ads are on and either the SDK type is one of the
 * three listed or the game runs in the Windows editor; otherwise it hides the button. OnDestroy
 * removes the listener again.
 */
using UnityEngine;
using UnityEngine.UI;

public class Button_QuitGame : MonoBehaviour
{
	void Start ()
	{
		if (!CytarenSdk.IsNoAds && (CytarenSdk.Instance.CurrentSdkType == AdSdkType.OPPO || CytarenSdk.Instance.CurrentSdkType == AdSdkType.VIVO
		    || CytarenSdk.Instance.CurrentSdkType == AdSdkType.MOMOYU || Application.platform == RuntimePlatform.WindowsEditor))
			this.GetComponent<Button> ().onClick.AddListener (QuitGame);
		else
			this.gameObject.SetActive (false);
	}

	void QuitGame ()
	{
		CytarenSdk.Instance.OnQuitGame ();
	}

	void OnDestroy ()
	{
		this.GetComponent<Button> ().onClick.RemoveListener (QuitGame);
	}
}
