/*
 * Controls the lock overlays on four floors and the buttons that remove them, either through an
 * in-app purchase or by watching a rewarded ad. Start builds the purchase key map and, in the free
 * build, wires the floor, unlock-all and ad buttons. It then hides overlays from stored purchase
 * state, once at once and again after the IAP singleton reports it is initialised. A rewarded
 * video from either ad network, or the cross-promo video finishing or being cancelled, hides all
 * overlays and starts the ad timer. Update polls the ads controller about once per second and
 * relocks through a delayed RefreshLocks when the ad unlock expires.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class FloorLocks : MonoBehaviour
{
	/// <summary>
	/// Lock overlays indexed by floor from 0; an active overlay means the floor is locked.
	/// UnlockFloor treats id 4 as every entry, so 4 is not an overlay index.
	/// </summary>
	public GameObject[] m_LockContent;
	public InteractableObject[] m_FloorButtons;
	public InteractableObject[] m_UnlockAllButtons;
	public InteractableObject[] m_AdsButtons;
	public InteractableObject[] m_IOSButtons;
	public TweenAnchorPosition m_AdsTimerTween;
	public UnityEngine.UI.Text m_AdsTimer;
	public string m_StoreLinkIOS;
	public bool m_IsAmazon;
	public bool m_IsFree;
	/// <summary>
	/// Maps an unlock type to its store product id; filled by InitKeys and read by purchasing and
	/// price labels. InitButtons and BuyFloor cast a 0-based int to UnlockType, so the lookups work
	/// only if Unlock_floor1 to Unlock_floor4 and Unlock_all have the values 0 to 4.
	/// </summary>
	private Dictionary<UnlockType, string> m_PurchaseKeys = new Dictionary<UnlockType, string>();
	/// <summary>
	/// Seconds gathered since Update last polled; it is reset to 0 after each poll.
	/// </summary>
	private float m_SecondsTimer;
	/// <summary>
	/// True while this view treats the ad unlock as active; Update compares it with the ads
	/// controller so that expiry is acted on once.
	/// </summary>
	public bool m_CurrentlyUnlockedWithAds;
	public static FloorLocks m_Instance;
	private void Start()
	{
		m_Instance = this;
		// Keys must exist before InitButtons, which looks up prices through m_PurchaseKeys.
		InitKeys();
		if (m_IsFree)
		{
			if (m_IsAmazon)
			{
				DisableAds();
			}
			else
			{
				// If remote config has already arrived, apply it now; otherwise subscribe so the
				// ad buttons are shown or hidden when the data is fetched.
				if (InitRemoteConfigBase.m_DataFetched)
				{
					CheckCountryForAds(true);
				}
				else
				{
					InitRemoteConfigBase.m_OnDataFetched += CheckCountryForAds;
				}
			}

			InitButtons();
			InitAds();
			// Restores an ad unlock the ads controller still reports as active, so the timer is
			// shown at start.
			if (AdsController.m_Instance.IsUnlockedWithAds())
			{
				m_CurrentlyUnlockedWithAds = true;
				EnableAdsTimer(true);
			}
			// Finishing and cancelling the cross-promo video both grant the ad unlock.
			CrossPromoteVideo.m_Instance.SetCancelAction(UnlockWithAds);
			CrossPromoteVideo.m_Instance.SetFinishAction(UnlockWithAds);
		}
		// Runs before IAP may be ready; InitIapMethod repeats it once initialisation completes.
		RefreshLocks();
		StartCoroutine(InitIapMethod());
	}
	public void CheckCountryForAds(bool newData)
	{
		// Callbacks without new data keep the current button visibility.
		if (!newData) return;
		if (Firebase.RemoteConfig.FirebaseRemoteConfig.GetValue(InitRemoteConfigBase.CAN_WATCH_ADS).BooleanValue) EnableAds();
		else DisableAds();
	}
	private void DisableAds()
	{
		// Only the first four ad buttons are touched, so m_AdsButtons must hold at least four.
		for (int i = 0; i < 4; i++)
		{
			m_AdsButtons[i].gameObject.SetActive(false);
		}
	}
	private void EnableAds()
	{
		for (int i = 0; i < 4; i++)
		{
			m_AdsButtons[i].gameObject.SetActive(true);
		}
	}
	private void Update()
	{
		// For example, at 60 fps the timer passes 1 after 61 frames, and the 62nd frame polls and
		// resets it.
		if (m_SecondsTimer > 1)
		{
			if (m_CurrentlyUnlockedWithAds)
			{
				m_AdsTimer.text = AdsController.m_Instance.GetTimeleftString();
			}
			// Expiry is handled only while the local flag is still set, so PlayLockAnimation runs
			// once per ad unlock.
			if (!AdsController.m_Instance.IsUnlockedWithAds() && m_CurrentlyUnlockedWithAds)
			{
				m_CurrentlyUnlockedWithAds = false;
				PlayLockAnimation();
			}
			m_SecondsTimer = 0;
		}
		else
		{
			m_SecondsTimer += Time.deltaTime;
		}
	}
	private void InitKeys()
	{
		m_PurchaseKeys.Add(UnlockType.Unlock_floor1, "unlock_1_floor");
		m_PurchaseKeys.Add(UnlockType.Unlock_floor2, "unlock_2_floor");
		m_PurchaseKeys.Add(UnlockType.Unlock_floor3, "unlock_3_floor");
		m_PurchaseKeys.Add(UnlockType.Unlock_floor4, "unlock_4_floor");
		m_PurchaseKeys.Add(UnlockType.Unlock_all, "unlock_all_floors");
	}
	private void InitButtons()
	{
		for (int i = 0; i < m_IOSButtons.Length; i++)
		{
			m_IOSButtons[i].gameObject.SetActive(false);
		}
		for (int i = 0; i < m_FloorButtons.Length; i++)
		{
			// The lambda captures this per-iteration copy; capturing i would make every button see
			// the final loop value.
			var tempI = i;
			SetupButtonTweens(m_FloorButtons[tempI], 74f, 70f);
			SetupButtonAvailability(m_FloorButtons[tempI], false);
			// Floor button i is priced with product (UnlockType)i, the same id BuyFloor receives.
			ApplyButtonPrice(m_FloorButtons[i].gameObject, (UnlockType)i);
			ApplyButtonClickAction(() =>
			{
				Debug.Log("button");
				BuyFloor(tempI);
			}, m_FloorButtons[tempI]);
		}
		for (int i = 0; i < m_UnlockAllButtons.Length; i++)
		{
			var tempI = i;
			SetupButtonTweens(m_UnlockAllButtons[tempI], 74f, 70f);
			SetupButtonAvailability(m_UnlockAllButtons[tempI], false);
			ApplyButtonPrice(m_UnlockAllButtons[i].gameObject, UnlockType.Unlock_all);
			ApplyButtonClickAction(() =>
			{
				Debug.Log("button");
				// Id 4 maps to Unlock_all in m_PurchaseKeys and makes UnlockFloor hide every
				// overlay.
				BuyFloor(4);
			}, m_UnlockAllButtons[tempI]);
		}
		for (int i = 0; i < m_AdsButtons.Length; i++)
		{
			var tempI = i;
			SetupButtonTweens(m_AdsButtons[tempI], 74f, 70f);
			// Ad buttons get the ads variant of the per-frame availability check.
			SetupButtonAvailability(m_AdsButtons[tempI], true);
			ApplyButtonClickAction(() =>
			{
				ShowAd();
			}, m_AdsButtons[tempI], () =>
			{
				AdsInitialize.m_Instance.PreloadAd();
			});
		}
	}
	IEnumerator InitIapMethod()
	{
		// Waits one frame at a time until the purchase system is ready, then refreshes the locks
		// from its restored state.
		while (!IAP.m_Instance.IsInitialized())
		{
			yield return null;
		}
		RefreshLocks();
	}
	public void RefreshLocks()
	{
		// If unlock_all_floors is owned, every overlay is hidden; otherwise each floor follows its
		// own product, e.g. i = 0 checks unlock_1_floor.
		if (!IAP.m_Instance.IsFloorLocked("unlock_all_floors"))
		{
			Debug.Log("Unlock all floors");
			UnlockFloor(4);
		}
		else
		{
			for (int i = 0; i < 4; i++)
			{
				if (!IAP.m_Instance.IsFloorLocked("unlock_" + (i + 1) + "_floor"))
				{
					Debug.Log("unlock floor " + (i + 1).ToString());
					UnlockFloor(i);
				}
				else
				{
					Debug.Log("LOCK floor " + (i + 1).ToString());
					LockFloor(i);
				}
			}
			// Floor index 2 is unlocked after the loop whatever its purchase state.
			UnlockFloor(2);
		}
	}
	private void InitAds()
	{
		// The rewarded callbacks of both networks lead to the same ad unlock.
		IronSourceEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
		KidozSDK.Kidoz.onRewardedDone += KidozRewardedVideoAdRewardedEvent;
	}
	void RewardedVideoAdRewardedEvent(IronSourcePlacement placement)
	{
		UnlockWithAds();
	}
	void KidozRewardedVideoAdRewardedEvent(string value)
	{
		UnlockWithAds();
	}
	/// <summary>
	/// Hides all overlays and records the watch time in the ads controller, which Update later
	/// polls for expiry.
	/// </summary>
	public void UnlockWithAds()
	{
		m_CurrentlyUnlockedWithAds = true;
		PlayUnlockAnimation();
		UnlockFloor(4);
		AdsController.m_Instance.SetTimeWatched();
	}
	private void PlayLockAnimation()
	{
		// onFinished clears itself, so the callback fires once per lock animation.
		var tween = transform.Find("LockAnimation/Scale").GetComponent<TweenScale>();
		tween.onFinished = () =>
		{
			tween.onFinished = null;
		};
		transform.Find("LockAnimation").gameObject.SetActive(true);
		EnableAdsTimer(false);
		// Overlays come back through RefreshLocks one second after the lock animation starts.
		StartCoroutine(DelayedLock());
	}
	IEnumerator DelayedLock()
	{
		yield return new WaitForSeconds(1);
		RefreshLocks();
	}
	private void PlayUnlockAnimation()
	{
		EnableAdsTimer(true);
		transform.Find("UnlockAnimation").gameObject.SetActive(true);
	}
	private void EnableAdsTimer(bool value)
	{
		// Without a serialized tween, a new one is started on GUI/AdsTimer: true moves anchor y
		// from 30 to -25 and false from -25 to 30, both at x -270 over 0.7 seconds.
		if (m_AdsTimerTween == null)
		{
			TweenAnchorPosition.Begin(App._Instance.transform.Find("GUI/AdsTimer").gameObject, 0.7f, new Vector3(-270, value ? 30 : -25, 0), new Vector3(-270, value ? -25 : 30, 0), 0);
		}
		else
		{
			if (value)
			{
				// The object is only activated when showing; hiding leaves it active and plays the
				// reverse move.
				m_AdsTimerTween.gameObject.SetActive(true);
			}
			m_AdsTimerTween.from = new Vector3(-270, value ? 30 : -25, 0);
			m_AdsTimerTween.to = new Vector3(-270, value ? -25 : 30, 0);
			m_AdsTimerTween.Reset();
			m_AdsTimerTween.Play(true);
		}
	}
	private bool CanWatchAdd()
	{
		// True when there is internet and at least one of the four named ad providers can show an
		// ad.
		return IAP.m_Instance.HasInternet() && (AdsInitialize.m_Instance.CanShowAd("IRONSOURCE") || AdsInitialize.m_Instance.CanShowAd("CROSSPROMO") || AdsInitialize.m_Instance.CanShowAd("KIDOZ") || AdsInitialize.m_Instance.CanShowAd("SUPERAWESOME"));
	}
	public void ShowAd()
	{
		// Tries the provider chosen by the ads controller first and advances its rotation index
		// only on that path. The fallback shows the first listed provider that can show and has a
		// positive count.
		string type = AdsInitialize.m_Instance.GetAdType();
		if (AdsInitialize.m_Instance.CanShowAd(type))
		{
			AdsInitialize.m_Instance.ShowAd(type);
			AdsInitialize.m_Instance.m_AdIndex++;
		}
		else
		{
			for (int i = 0; i < AdsInitialize.m_Instance.m_Data.m_Data.Count; i++)
			{
				string newType = AdsInitialize.m_Instance.m_Data.m_Data[i].m_Name;
				if (AdsInitialize.m_Instance.CanShowAd(newType) && AdsInitialize.m_Instance.m_Data.m_Data[i].m_Count > 0)
				{
					AdsInitialize.m_Instance.ShowAd(newType);
					break;
				}
			}
		}
	}
	private void BuyFloor(int id)
	{
		// Everything below runs in the callback given to PlayVideo, not at click time.
		CytarenSdk.PlayVideo(() =>
		{
			if (!RuntimePermisions.HasPermision())
			{
				RuntimePermisions.GrantPermissionMessage(RuntimePermisions.NoodleAndroidPermission.WRITE_EXTERNAL_STORAGE, RuntimePermisions.Message.IAP);
			}
			// The overlay is hidden and the key saved before BuyProductID is called.
			UnlockFloor(id);
			IAP.m_Instance.SaveKey(m_PurchaseKeys[(UnlockType)(id)]);
			IAP.m_Instance.BuyProductID(m_PurchaseKeys[(UnlockType)(id)]);
		});
	}
	private void UnlockFloor(int id)
	{
		// Id 4 is the unlock-all case and hides every overlay; ids 0 to 3 hide one.
		if (id == 4)
		{
			for (int i = 0; i < m_LockContent.Length; i++)
			{
				m_LockContent[i].SetActive(false);
			}
		}
		else
		{
			m_LockContent[id].SetActive(false);
		}
	}
	private void LockFloor(int id)
	{
		m_LockContent[id].SetActive(true);
	}
	private void EnableButtons(bool value)
	{
		Debug.Log("button enable " + value);
		for (int i = 0; i < m_FloorButtons.Length; i++)
		{
			m_FloorButtons[i].m_CanInteract = value;
		}
		for (int i = 0; i < m_UnlockAllButtons.Length; i++)
		{
			m_UnlockAllButtons[i].m_CanInteract = value;
		}
		for (int i = 0; i < m_AdsButtons.Length; i++)
		{
			m_AdsButtons[i].m_CanInteract = value;
		}
		for (int i = 0; i < m_IOSButtons.Length; i++)
		{
			m_IOSButtons[i].m_CanInteract = value;
		}
	}
	private void ApplyButtonClickAction(ActionDelegate action, InteractableObject button, ActionDelegate actionBefore = null)
	{
		button.AddEvent(ActionType.Click, button.gameObject, () =>
		{
			action();
		});
	}
	/// <summary>
	/// Callers here pass 74 and 70, which ScaleUp uses as absolute local scale targets.
	/// </summary>
	private void SetupButtonTweens(InteractableObject g, float pressed = 1.1f, float idle = 1f)
	{
		g.AddEvent(ActionType.Down, g.gameObject, () =>
		{
			ScaleUp(g.gameObject, pressed);
		});

		g.AddEvent(ActionType.Up, g.gameObject, () =>
		{
			ScaleUp(g.gameObject, idle);
		});
	}
	private void SetupButtonAvailability(InteractableObject g, bool adsButton)
	{
		// The action is re-evaluated every update, so labels, colour and interactivity follow
		// internet and ad availability as they change.
		g.gameObject.AddComponent<ActionOnUpdate>();
		g.GetComponent<ActionOnUpdate>().m_Action = () =>
		{
			if (adsButton)
			{
				// Ad buttons turn grey and non-interactive, and show TextNotAvailable and the
				// NotAvailable text, whenever no ad can be watched.
				bool value = IAP.m_Instance.HasInternet() && CanWatchAdd();
				if (!value)
				{
					var textLoc = g.transform.Find("TextUnlockNow").GetComponent<LocalizedText>();
					textLoc.m_TextKey = "AndroidFree.NotAvailable";
					textLoc.Translate();
				}
				else
				{
					var textLoc = g.transform.Find("TextUnlockNow").GetComponent<LocalizedText>();
					textLoc.m_TextKey = "AndroidFree.unlockForFree";
					textLoc.Translate();
				}
				g.transform.Find("TextNotAvailable").gameObject.SetActive(!value);
				g.m_CanInteract = value;
				g.GetComponent<SpriteRenderer>().color = !value ? Color.grey : Color.white;
			}
			else
			{
				// Purchase buttons depend only on internet access.
				var textLoc = g.transform.Find("TextUnlockNow").GetComponent<LocalizedText>();
				textLoc.m_TextKey = "AndroidFree.unlockNow";
				textLoc.Translate();
				g.GetComponent<SpriteRenderer>().color = !IAP.m_Instance.HasInternet() ? Color.grey : Color.white;
				g.m_CanInteract = IAP.m_Instance.HasInternet();
			}
		};
	}
	private void ApplyButtonPrice(GameObject g, UnlockType type)
	{
		// An empty price from the store leaves the label as it is in the prefab.
		if (IAP.m_Instance.GetPrice(m_PurchaseKeys[type]) != string.Empty)
		{
			g.transform.Find("TextPrice").GetComponent<TextMesh>().text = IAP.m_Instance.GetPrice(m_PurchaseKeys[type]);
		}
	}
	private void ScaleUp(GameObject g, float target)
	{
		// Drives the last TweenScale on the object from its current scale to the target on all
		// axes, e.g. 74 gives (74, 74, 74). The object needs at least one TweenScale.
		var tween = g.GetComponents<TweenScale>();

		tween[tween.Length - 1].from = g.transform.localScale;
		tween[tween.Length - 1].to = Vector3.one * target;
		tween[tween.Length - 1].Reset();
		tween[tween.Length - 1].Play(true);
	}
}
