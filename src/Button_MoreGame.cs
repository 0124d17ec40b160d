/*
 * Wires this button to JumpLeisureSubject only when ads are on and either the SDK type matches or
 * the game runs in the Windows editor; otherwise the button is hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class Button_MoreGame : MonoBehaviour
{
	void Start ()
	{
		if (!CytarenSdk.IsNoAds && (CytarenSdk.Instance.CurrentSdkType == AdSdkType.OPPO || Application.platform == RuntimePlatform.WindowsEditor))
			this.GetComponent<Button> ().onClick.AddListener (MoreGame);
		else
			this.gameObject.SetActive (false);
	}

	void MoreGame ()
	{
		CytarenSdk.JumpLeisureSubject ();


	}

	void OnDestroy ()
	{
		if (CytarenSdk.Instance.CurrentSdkType == AdSdkType.OPPO)
			this.GetComponent<Button> ().onClick.RemoveListener (MoreGame);
	}
}
