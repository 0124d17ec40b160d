/*
 * Drives a consent dialog with refuse and accept buttons, plus a separate content page opened from
 * a text button. Each Show variant first wires one-shot listeners onto the two bottom buttons,
 * then activates the dialog and the optional background. Whichever button is pressed hides the
 * dialog, runs its action and clears both buttons' listeners. Accepting stores 1 under the
 * PlayerPrefs key "YinSi". Refusing without a custom handler shows a toast and quits after one
 * second.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ProtocolController : MonoBehaviour
{
	/// <summary>
	/// Set by the first instance to wake; later instances leave it unchanged.
	/// </summary>
	public static ProtocolController Instance;

	[Header ("Others")]
	public GameObject bg;

	[Header ("Dialog")]
	public GameObject Dialog;
	public Button TextButton;
	public Button RefuseButton;
	public Button AcceptButton;

	[Header ("Content")]
	public GameObject Content;
	public Button ReturnButton;

	void Awake ()
	{
		TextButton.onClick.AddListener (ShowContent);
		ReturnButton.onClick.AddListener (OnReturn);

		if (Instance == null)
			Instance = this;
	}

	void Show ()
	{
		Dialog.SetActive (true);
		if (bg != null)
			bg.SetActive (true);

	}

	public void ShowDialg (UnityEngine.Events.UnityAction OnAccept)
	{
		SetBottomButtonsLisener (new UnityEngine.Events.UnityAction (OnCustomRefuse), OnAccept);
		Show ();

	}

	public void ShowDialog ()
	{
		SetBottomButtonsLisener ();
		Show ();
	}

	public void ShowDialog (UnityEngine.Events.UnityAction OnRefuse, UnityEngine.Events.UnityAction OnAccept)
	{
		SetBottomButtonsLisener (OnRefuse, OnAccept);
		Show ();
	}

	private void OnCustomRefuse ()
	{
		Debug.Log ("游戏将在1秒后关闭...");
		CytarenSdk.showToast ("游戏将在1秒后关闭...");

		// The delay runs as a coroutine on this MonoBehaviour, so the quit never happens if this
		// object is deactivated or destroyed within that second.
		StartCoroutine (DoLater (() => {
			
			Debug.Log ("Quit !!!!!!");
			Application.Quit ();
		}, 1f));
	}

	private IEnumerator DoLater (UnityEngine.Events.UnityAction action, float secends)
	{
		yield return new WaitForSeconds (secends);
		action ();
	}

	private void SetBottomButtonsLisener (UnityEngine.Events.UnityAction OnRefuse = null, UnityEngine.Events.UnityAction OnAccept = null)
	{
		if (OnRefuse == null) {
			RefuseButton.onClick.AddListener (() => {
				HideDialog ();
				OnCustomRefuse ();
				// Clearing both buttons keeps a later Show call from stacking a second set of
				// listeners on top of these.
				RefuseButton.onClick.RemoveAllListeners ();
				AcceptButton.onClick.RemoveAllListeners ();
			});
		} else {
			RefuseButton.onClick.AddListener (() => {
				HideDialog ();
				OnRefuse ();
				RefuseButton.onClick.RemoveAllListeners ();
				AcceptButton.onClick.RemoveAllListeners ();
			});
		}

		if (OnAccept == null) {
			AcceptButton.onClick.AddListener (() => {
				PlayerPrefs.SetInt ("YinSi", 1);
				HideDialog ();
				RefuseButton.onClick.RemoveAllListeners ();
				AcceptButton.onClick.RemoveAllListeners ();
			});
		} else {
			AcceptButton.onClick.AddListener (() => {
				HideDialog ();
				OnAccept ();
				PlayerPrefs.SetInt ("YinSi", 1);
				RefuseButton.onClick.RemoveAllListeners ();
				AcceptButton.onClick.RemoveAllListeners ();
			});
		}

	}

	private void HideDialog ()
	{
		Dialog.SetActive (false);
		if (bg != null)
			bg.SetActive (false);
	}

	private void ShowContent ()
	{
		Content.SetActive (true);
	}

	private void OnReturn ()
	{
		Content.SetActive (false);
	}

	public void ShowContentInGame ()
	{
		if (bg != null)
			bg.SetActive (false);
		Dialog.SetActive (false);
		Content.SetActive (true);
	}
}
