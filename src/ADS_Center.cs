/*
 * Acts as a global ad helper kept across scenes. It spawns a tip panel whose Yes button runs an
 * action, optionally through the SDK's video call. It spawns loading panels that run an action
 * after a delay. It also maps BannerType values onto the SDK banner calls. The loading panel and
 * the delayed action are timed separately: the panel by its own LoadTime, the action by a
 * coroutine here.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;

public class ADS_Center : MonoBehaviour
{
	public static ADS_Center Instance;

	[SerializeField]
	GameObject _TipPanl;

	[SerializeField]
	GameObject _LoadingPanl;

	public bool isShow;

	void Awake ()
	{
		Instance = this;
		DontDestroyOnLoad (this);
	}

	void Start ()
	{
		name = "ADS_Center";
	}

	public void ADD_TipPanl (string tipTitle, bool showVideo, Action Action)
	{
		GameObject TipPanl = Instantiate (_TipPanl);
		GameObject go_1, go_2, go_3;
		try {
			go_1 = TipPanl.transform.Find ("TipPanl").transform.Find ("Yes").gameObject;
			go_2 = TipPanl.transform.Find ("TipPanl").transform.Find ("No").gameObject;
			go_3 = TipPanl.transform.Find ("TipPanl").transform.Find ("Title").gameObject;
		} catch (NullReferenceException) {
			Debug.LogError ("TipPanl的子物体未找到, 请检查预制体");
			throw;
		}

		go_1.GetComponent<Button> ().onClick.AddListener (delegate() {
			if (showVideo) {
				CytarenSdk.PlayVideo (Action);
			} else 
				Action ();
			// With video, Action is handed to PlayVideo instead of running here, and the panel is
			// destroyed at once without waiting for the video.
			Destroy (TipPanl);
		});

		go_2.GetComponent<Button> ().onClick.AddListener (delegate() {
			Destroy (TipPanl);
		});
		(go_3.GetComponent<Text> ()).text = tipTitle;
	}

	public void ADD_LoadingPanl (Action _Action)
	{
		GameObject go = Instantiate (_LoadingPanl);
		StartCoroutine (LoadAction (go.GetComponent<LoadingPanl> ().LoadTime, _Action));

	}

	public void ADD_LoadingPanl (Action _Action, float time)
	{
		GameObject go = Instantiate (_LoadingPanl);
		// The panel outlives the action by 0.2 s; for example, time 3 runs the action at 3 s and
		// closes the panel at 3.2 s.
		go.GetComponent<LoadingPanl> ().LoadTime = time + 0.2f;
		StartCoroutine (LoadAction (time, _Action));
	}

	IEnumerator LoadAction (float loadTime, Action _Action)
	{
		yield return new WaitForSeconds (loadTime);
		_Action ();
	}

	public void ShowBanner (BannerType type)
	{
		switch (type) {
		case BannerType.NONE:
			break;
		case BannerType.ShowBannerBottom:
			CytarenSdk.Instance.ShowBannerBottom ();
			break;
		case BannerType.ShowBannerTop:
			CytarenSdk.Instance.ShowBannerTop ();
			break;
		default:
			break;
		}
	}
}
