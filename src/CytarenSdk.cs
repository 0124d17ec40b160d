/*
 * Connects a Unity game to an Android activity that fronts several ad and platform networks,
 * through one persistent MonoBehaviour that every other script reaches via Instance. At Awake it
 * reads settings from the Java activity: the no-ads flag, the network type, the expected package
 * name, the expected signing fingerprint and a service id. It quits the app if the installed
 * package or signature differs from those values. It then asks a remote service whether ads may
 * run. Ad requests go through static Java calls on UnityJo, gated on Android and isNoAds, and some
 * are routed by CurrentSdkType to per-network helper classes. Reward, permission and purchase
 * results come back through string-taking methods and are dispatched from the stored
 * videoComplete, permissionCallbacks and deliverProductActions.
 */
using Common;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class CytarenSdk : MonoBehaviour {
	#region adsEditor
	/// <summary>
	/// Member names cross to Java as text via ToString in RequestPermission and come back through
	/// Enum.Parse in OnPermissionResult, so renaming a member changes the string on both sides.
	/// </summary>
	public enum Permission {
		CAMERA,
	}
	/// <summary>
	/// Holds the two callbacks for one pending permission request until OnPermissionResult runs one
	/// of them and removes the entry.
	/// </summary>
	public class PermissionResult {
		public Permission permission;
		public Action onGranted;
		public Action onDenied;
		public PermissionResult(Permission permission, Action onGranted, Action onDenied) {
			this.permission = permission;
			this.onGranted = onGranted;
			this.onDenied = onDenied;
		}
	}
	/// <summary>
	/// When set, ShowInterstitial goes straight to Ersansan whatever CurrentSdkType is; it is
	/// checked before TEST_MGC, so it wins if both are set.
	/// </summary>
	[Header ("Editor模式下测试233广告，打包不能勾上")]
	[SerializeField] public bool TEST_ERSANSAN;
	[Header ("Editor模式下测试MGC广告，打包不能勾上")]
	[SerializeField] public bool TEST_MGC;
	[Header ("广告Debug信息")]
	[SerializeField] public bool DEBUG_LOG = true;
	private string appId = "你的appId ，可以用他Demo里面的";
	private string adsId = "你的adsID，可以用他Demo里面的";
	/// <summary>
	/// Cleared only when the status request returns 99; after that the banner, big-native,
	/// reward-video and purchase paths quit the app for the networks each one lists.
	/// </summary>
	public static bool isShowGameAd = true;
	/// <summary>
	/// Written once by GetNoAds; it also becomes true when the Java call throws.
	/// </summary>
	private static bool isNoAds;
	public static bool IsNoAds { get { return isNoAds; } }
	/// <summary>
	/// Assigned in InitAndroidJava only on Android and null elsewhere, which is why each Java call
	/// below first checks the platform or isNoAds.
	/// </summary>
	public static AndroidJavaClass UnityJc;
	public static AndroidJavaObject UnityJo;
	public LoadingVideoAdsProcess loadingAdPref;
	private string secret_id = null;

	private AdSdkType sdkType;
	private string packageName = null;
	private string sha1 = null;
	private string analysisId = null;

	[HideInInspector] public string serviceId;//服务器识别此游戏是否被ban以及是否开启测试广告功能，serviceId为null说明不开启服务器功能
	[HideInInspector] public int serviceAdStatus = 1;//1广告正常投放，99广告不投放，4只投测试广告
	[HideInInspector] public string serviceGameVersion;//此游戏服务器版本期号，如果serviceGameVersion与当前打包版本期号不对应且serviceIsAdTest为false，则不投广告
	[HideInInspector] public bool serviceIsAdTest;//测试投放广告开关，true开启测试广告，false关闭测试广告


	[Header ("Editor模式下去除广告")]
	[SerializeField] public bool simNoAd;
	// Touch-triggered ad rules, one per ad network (CommonCheatAd).
	public List<CommonCheatAd> commonCheatAds = new List<CommonCheatAd> ();
	#endregion
	#region AdState
	/// <summary>
	/// Minimum gap, in unscaled seconds, between two ads from ShowInterstitialTime.
	/// </summary>
	private int ad_duration = 180;//秒

	public static Action videoComplete;
	/// <summary>
	/// The three timestamps below hold Time.unscaledTime values and are static, so their pacing
	/// applies across the whole app rather than per instance.
	/// </summary>
	private static float last_video_load_time = 0;
	private static float last_update_load_ad = 0;
	private static float last_full_screen_time = 0;
	/// <summary>
	/// Product id to delivery action; created on first registration and read by OnPurchaseSuccess.
	/// </summary>
	private Dictionary<string, Action> deliverProductActions;

	#endregion
	public SdkInfo EditorSdkInfo { get { return editorSdkInfo; } }
	private static CytarenSdk _instance;
	public static CytarenSdk Instance { get { return _instance; } }
	private float last_interstitial_time = 0;

	private GameObject yinsiObj;

	private Dictionary<Permission, PermissionResult> permissionCallbacks;
	private SdkInfo editorSdkInfo;
	private Texture2D simAd = null;
	private bool isSimBigNativeLoaded = false;
	static Dictionary<string, bool> simAdsStatus;
	#region init
	/// <summary>
	/// A duplicate created by a later scene destroys itself and returns before any setup, so Init
	/// and the service calls run only for the first instance.
	/// </summary>
	void Awake () {
		gameObject.name = "CytarenSdk";
		// if not, set instance to this
		if (_instance == null) {
			_instance = this;
		} else { // if instance already exists and it's not this:
			Destroy (gameObject); // destroy me
			return;
		}
		// Unity applies DontDestroyOnLoad to the component's root GameObject, so the object and
		// its pending callbacks survive scene loads.
		DontDestroyOnLoad (this);//开启服务，不能删除

		// Init must come first because it fills packageName and sha1, which CheckGameLegal
		// compares against the installed app.
		Init ();
		ShowZhongGao ();
		CheckGameLegal ();
		// Outside Android isNoAds ends up true (see GetNoAds), so the service poll and analytics
		// only start on a device with ads enabled.
		if (!IsNoAds) {
			StartCoroutine (GetServiceAdStatus ());
			InitAnalysis ();
		}
	}
	/// <summary>
	/// The order matters: every later step calls UnityJo, GetSdkType branches on isNoAds, and
	/// getRequireThreeMinutes reads CurrentSdkType.
	/// </summary>
	void Init () {
		InitAndroidJava ();
		GetNoAds ();
		GetSdkType ();
		packageName = getPredefinedPackageName ();
		sha1 = getPredefinedSha1 ();
		getServiceId ();
		getRequireThreeMinutes ();
	}

	void ShowZhongGao () {
	}

	/// <summary>
	/// Server control is on only when the service id is neither null nor empty; otherwise
	/// GetServiceAdStatus exits at once.
	/// </summary>
	bool serviceControl { get { return serviceId != null && serviceId != string.Empty; } }

	/// <summary>
	/// True when ads run on Android and the current network has a rule in commonCheatAds; the paced
	/// ads of menus and floors are then left out.
	/// </summary>
	public bool IsCheat {
		get {
			if (Application.platform != RuntimePlatform.Android || isNoAds) return false;
			return CommonCheatAd.GetAdTypeBySdkType () != AdType.None;
		}
	}

	/// <summary>
	/// All four conditions must hold, and the versions are compared as plain strings, so a server
	/// value of "1.2" and an app version of "1.2.0" do not match.
	/// </summary>
	public bool IsServiceTest { get { return serviceControl && serviceAdStatus == 1 && serviceGameVersion == getAppVersion () && serviceIsAdTest; } }


	/// <summary>
	/// Any exception from the Java call leaves serviceId null, which turns server control off.
	/// </summary>
	void getServiceId () {
		if (Application.platform != RuntimePlatform.Android || isNoAds) return;
		try {
			serviceId = UnityJo.CallStatic<string> ("getServiceId");
		} catch {
			serviceId = null;
		}
	}

	public string getAppVersion () {
		return Application.version;
	}

	/// <summary>
	/// 对比软件版本
	/// </summary>
	/// <param name="v1">游戏版本</param>
	/// <param name="v2">服务器版本</param>
	/// <returns>
	/// -1:版本低于服务器
	/// 0:版本相同
	/// 1:版本高于服务器
	/// 2:版本发生重大变化
	/// 3:参数为null
	/// </returns>
	public static int CompareAppVersion (string v1, string v2) {
		// Both strings are split on dots and compared segment by segment as integers.
		if (v1 == null || v2 == null) {
			return 3;
		} else {
			string [] v1s = v1.Split ('.');
			string [] v2s = v2.Split ('.');
			if (v1s.Length == 0 || v2s.Length == 0) {
				return 3;
			} else if (v1s.Length != v2s.Length) {
				// Different segment counts are reported as a major change before any digit is
				// read; "1.2" against "1.2.0" gives 2.
				return 2;
			} else {
				try {
					// The first differing segment decides. For "1.10" against "1.9", 1 equals 1,
					// then 10 > 9 gives 1.
					for (int i = 0; i < v1s.Length; ++i) {
						if (int.Parse (v1s [i]) > int.Parse (v2s [i])) {
							return 1;
						} else if (int.Parse (v1s [i]) < int.Parse (v2s [i])) {
							return -1;
						}
					}
					return 0;
				} catch {
					// A segment that is not an integer, such as "1.a", makes int.Parse throw and
					// lands here with 3.
					return 3;
				}
			}
		}
	}

	/// <summary>
	/// Makes two requests in sequence. The first sets the ad status from an integer body. The
	/// second reads the server's version and test flag, and only then decides on test mode.
	/// </summary>
	IEnumerator GetServiceAdStatus () {
		if (!serviceControl) yield break;
		if (serviceId == string.Empty) {
			Debug.LogError ("serviceId==null");
			yield break;
		}
		WWW www = new WWW ("http://203.0.113.10:8081/game/getAdEnable/" + serviceId + "/" + getAppVersion ());
		yield return www;
		if (www.isDone) {
			if (string.IsNullOrEmpty (www.error)) {
				int temp = -1;
				// A body that is not an integer counts as -1.
				if (!int.TryParse (www.text, out temp)) {
					temp = -1;
				}
				Debug.Log ("fuwuqi_id = " + serviceId + "==,,,www.text==" + www.text);
				// Status 99 stops ads. HUAWEI and HEYGAME builds quit at once, while other
				// networks quit later, when an ad or purchase path checks isShowGameAd.
				if (temp == 99) {
					isShowGameAd = false;
					if (CurrentSdkType == AdSdkType.HUAWEI || CurrentSdkType == AdSdkType.HEYGAME) {
						Application.Quit ();
					}
				}
				// The parsed value is stored even when it is 99 or -1. A failed request leaves the
				// previous value, which starts at 1.
				serviceAdStatus = temp;
			}
		}

		www = new WWW ("http://203.0.113.10:8081/game/getInfo/" + serviceId);
		yield return www;
		if (www.isDone) {
			if (string.IsNullOrEmpty (www.error)) {
				string result = www.text;
				Debug.Log ("serviceId=" + serviceId + "    getInfo=" + result);
				// The body is comma separated: field 0 is the version and field 1 the test flag.
				// Further fields are ignored, and the literal "null" keeps the current value. A
				// second field other than true or false makes bool.Parse throw, which ends the
				// coroutine.
				string [] r = result.Split (',');
				for (int i = 0 ; i < r.Length ; ++i) {
					if (r [i] == "null") continue;
					switch (i) {
						case 0:
							serviceGameVersion = r [i];
							break;
						case 1:
							serviceIsAdTest = bool.Parse (r [i]);
							break;
					}
				}
				// In test mode an XDialog component is added and the status becomes 4.
				if (IsServiceTest) {
					gameObject.AddComponent<XDialog> ();
					serviceAdStatus = 4;
				}
			}
		}
	}

	/// <summary>
	/// 显示隐私协议
	/// </summary>
	public void ShowYinSiContents () {
		if (Application.platform != RuntimePlatform.Android || isNoAds) return;
		UnityJo.CallStatic ("showPrivacyInGame");
	}
	/// <summary>
	/// Delays the first ad loads by 2.5 seconds after Awake has run its setup.
	/// </summary>
	void Start () {
		StartCoroutine (InitAllAd ());
	}
	void InitAndroidJava () {
		if (Application.platform != RuntimePlatform.Android) return;
		UnityJc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		// The current activity is the object that receives every later CallStatic and Call in this
		// class.
		UnityJo = UnityJc.GetStatic<AndroidJavaObject> ("currentActivity");
		Debug.Log ("UnityJc==" + UnityJc + ",,UnityJo===" + UnityJo);

	}

	/// <summary>
	/// current version is no ad;
	/// </summary>
	void GetNoAds () {
		// Off Android UnityJo is null, so this call throws and the catch sets isNoAds true; in the
		// Editor the game therefore runs ad-free.
		try {
			isNoAds = UnityJo.CallStatic<bool> ("isNoAds");
		} catch (Exception e) {
			Debug.Log (e.StackTrace);
			Debug.Log ("catched a exception !!! isNoAds=true");
			isNoAds = true;
		} finally {
			Debug.Log ("isNoAds=" + isNoAds);
		}
	}
	IEnumerator InitAllAd () {
		yield return new WaitForSeconds (2.5f);
		LoadVideo ();
		LoadBigNativeNormal ();
	}

	public AdSdkType CurrentSdkType { get { return sdkType; } }

	#region Heygame

	/// <summary>
	/// heygame 按钮位置调整
	/// </summary>
	public void SetGameRightBtn (float perX, float perY) {
		// These HEYGAME calls use Call on the activity instance, unlike the static calls used by
		// most ad methods.
		if (Application.platform != RuntimePlatform.Android || IsNoAds || CurrentSdkType != AdSdkType.HEYGAME) return;
		UnityJo.Call ("setGameRightBtn", perX, perY);
	}

	/// <summary>
	/// heygame 开屏广告
	/// </summary>
	public void ShowSplashAd () {
		if (Application.platform != RuntimePlatform.Android || IsNoAds || CurrentSdkType != AdSdkType.HEYGAME) return;
		UnityJo.Call ("showSplashAd");
	}

	/// <summary>
	/// heygame 客服
	/// </summary>
	public void ShowKefu () {
		if (Application.platform != RuntimePlatform.Android || IsNoAds || CurrentSdkType != AdSdkType.HEYGAME) return;
		UnityJo.Call ("showKefu");
	}
	#endregion

	#region BigNative

	public void LoadBigNativeNormal () {
		// Width and height of -1 are passed through unchanged to the Java loader.
		LoadBigNative (-1, -1);
	}

	void LoadBigNative (int _widht, int _height) {
		isSimBigNativeLoaded = true;
		if (SimAdsStatus ("BigNativeTop")) {
			Debug.LogError ("LoadBigNative");
			SimAdsStatus ("BigNativeTop", false);
		} else if (SimAdsStatus ("BigNativeBottom")) {
			Debug.LogError ("LoadBigNative");
			SimAdsStatus ("BigNativeBottom", false);
		} else {
			LogD ("LoadBigNative");
		}
		// The logging above also runs in the Editor; only the Java load is limited to Android with
		// ads on.
		if (Application.platform != RuntimePlatform.Android || isNoAds) return;
		object [] args = { _widht, _height };
		UnityJo.CallStatic ("loadBigNativeAd", args);
	}
	/// <summary>
	/// Shows only when the Java side reports a loaded ad; otherwise it logs and starts a new load.
	/// Offset 0 is named Top and any other value Bottom, so offset 2 logs as BigNativeBottom but
	/// still passes 2 to Java.
	/// </summary>
	void ShowBigNative (int _offset) {
		if (IsBigNativeAdReady ()) {
			var name = "BigNative" + (_offset == 0 ? "Top" : "Bottom");

			LogD ("Show" + name);
			CloseAllConflictAds (name);
			SimAdsStatus (name, true);

			isSimBigNativeLoaded = false;
			if (Application.platform != RuntimePlatform.Android || isNoAds) return;
			var list = new List<AdSdkType> ();
			list.Add (AdSdkType.MGC);
			list.Add (AdSdkType.MOMOYU);
			// For MGC and MOMOYU, once the server has turned ads off, asking for this ad quits the
			// app instead of showing it.
			if (list.Contains (CurrentSdkType)) {
				if (!isShowGameAd) {
					Application.Quit ();
					return;
				}
			}
			object [] args = new object [] { _offset };
			UnityJo.CallStatic ("showBigNativeAd", args);
		} else {
			Debug.LogError ("ShowBigNative Failed ! You need LoadBigNative first !");
			LoadBigNativeNormal ();
		}
	}

	public void CloseBigNative () {
		LogD ("CloseBigNative");
		// The empty tag is passed where a show call would pass its own ad name.
		CloseAllConflictAds (string.Empty);
		if (Application.platform != RuntimePlatform.Android || isNoAds) return;
		object [] args = new object [] { };
		UnityJo.CallStatic ("closeBigNativeAd", args);
	}

	public void ShowBigNativeTop () {
		ShowBigNative (0);
	}

	public void ShowBigNativeBottom () {
		ShowBigNative (1);
	}

	/// <summary>
	/// Offset 2 is the variant used by PlayCheatVideo for native ads.
	/// </summary>
	public void ShowBigNative () {
		ShowBigNative (2);
	}
	#endregion

	#region NativeIcon

	public void LoadNativeIcon () {
		// Native icons exist only for VIVO and are called on the activity instance.
		if (Application.platform != RuntimePlatform.Android || IsNoAds
		|| CurrentSdkType != AdSdkType.VIVO) return;
		UnityJo.Call ("loadNativeIcon");
	}

	public void ShowNativeIcon () {
		if (Application.platform != RuntimePlatform.Android || IsNoAds
		|| CurrentSdkType != AdSdkType.VIVO) return;
		UnityJo.Call ("showNativeIcon");
	}

	public void ShowNativeIcon (float perX, float perY) {
		if (Application.platform != RuntimePlatform.Android || IsNoAds
		|| CurrentSdkType != AdSdkType.VIVO) return;
		UnityJo.Call ("showNativeIcon", perX, perY);
	}

	public void CloseNativeIcon () {
		if (Application.platform != RuntimePlatform.Android || IsNoAds
		|| CurrentSdkType != AdSdkType.VIVO) return;
		UnityJo.Call ("closeNativeIcon");
	}
	#endregion

	#region Permission
	/// <summary>
	/// When there are no ads, or the network is not VIVO, the grant callback runs at once. Off
	/// Android isNoAds is true, so this branch always runs there.
	/// </summary>
	public void RequestPermission (Permission permission, Action onGranted, Action onDenied) {
		if (IsNoAds || Instance.CurrentSdkType != AdSdkType.VIVO) {
			onGranted?.Invoke ();
			return;
		}
		// A true result means the permission is already held. A false result stores the callbacks
		// to wait for OnPermissionResult.
		var result = UnityJo.Call<bool> ("requestPermission", permission.ToString ());
		if (result) {
			onGranted?.Invoke ();
		} else {
			if (permissionCallbacks == null) {
				permissionCallbacks = new Dictionary<Permission, PermissionResult> ();
			}
			// Only one request per permission is kept; a second request before the result replaces
			// the first pair of callbacks.
			if (permissionCallbacks.ContainsKey (permission)) {
				permissionCallbacks [permission] = new PermissionResult (permission, onGranted, onDenied);
			} else {
				permissionCallbacks.Add (permission, new PermissionResult (permission, onGranted, onDenied));
			}
		}
	}

	public void OnPermissionResult (string result) {
		// Expects "NAME,bool", for example "CAMERA,true"; any other number of fields is ignored.
		var results = result.Split (',');
		if (results.Length == 2) {
			Permission permission = (Permission) Enum.Parse (typeof (Permission), results [0]);
			bool isGranted = bool.Parse (results [1]);
			if (permissionCallbacks.ContainsKey (permission)) {
				if (isGranted) {
					permissionCallbacks [permission].onGranted?.Invoke ();
				} else {
					permissionCallbacks [permission].onDenied?.Invoke ();
				}
				// The entry is removed after one callback, so a repeated result for the same
				// permission only logs an error.
				permissionCallbacks.Remove (permission);
			} else {
				Debug.LogError ("permissionCallback doesn't contains permission:" + permission);
			}
		}
	}
	#endregion
	public bool IsBigNativeAdReady () {
		if (Application.platform != RuntimePlatform.Android || isNoAds) return false;
		// The Java side answers with an int, and any positive value means ready.
		if (UnityJo.CallStatic<int> ("isBigNativeAdReady") > 0) {
			return true;
		}
		return false;
	}

	void LoadStreamBigNative () {
		if (Application.platform != RuntimePlatform.Android || isNoAds) return;
		object [] args = new object [] { };
		UnityJo.CallStatic ("loadBigNativeAd", args);
	}
	void ShowStreamBigNativeTop () {
		ShowStreamBigNative (0, 0);
	}
	void ShowStreamBigNativeBottom () {
		ShowStreamBigNative (0, 2);
	}
	void ShowStreamBigNative (int _native_size, int _offset) {
		if (Application.platform != RuntimePlatform.Android || isNoAds) return;
		object [] args = new object [] { _native_size, _offset };
		UnityJo.CallStatic ("showBigNativeAd", args);
	}

	void CloseStreamBigNative () {
		if (Application.platform != RuntimePlatform.Android || isNoAds) return;
		object [] args = new object [] { };
		UnityJo.CallStatic ("closeStreamBigNativeAd", args);
	}
	#endregion

	#region Banner
	public void ShowBannerTop () {
		ShowBanner (0);
	}
	public void ShowBannerBottom () {
		ShowBanner (1);
	}

	void ShowBanner (int _offset) {
		// The name both logs and tags the ad, so the top and bottom banners are tracked
		// separately.
		LogD ("ShowBanner" + (_offset == 0 ? "Top" : "Bottom"));
		var name = _offset == 0 ? "BannerTop" : "BannerBottom";
		CloseAllConflictAds (name);
		SimAdsStatus (name, true);
		if (Application.platform != RuntimePlatform.Android || isNoAds) return;
		var list = new List<AdSdkType> ();
		list.Add (AdSdkType.MGC);
		list.Add (AdSdkType.MOMOYU);
		if (list.Contains (CurrentSdkType)) {
			if (!isShowGameAd) {
				Application.Quit ();
				return;
			}
		}
		// MOMOYU banners go to the Momoyu helper after the quit check, while CloseBanner still
		// uses the Java closeBanner for every network.
		if (CurrentSdkType == AdSdkType.MOMOYU) {
			Momoyu.ShowBanner (_offset);
			return;
		}
		object [] args = new object [] { _offset };
		UnityJo.CallStatic ("showBanner", args);
	}

	public void CloseBanner () {
		LogD ("CloseBanner");
		CloseAllConflictAds (string.Empty);
		if (Application.platform != RuntimePlatform.Android || isNoAds) return;
		object [] args = new object [] { };
		UnityJo.CallStatic ("closeBanner", args);

	}

	public void UpdateLastClosedBannerTime () {
		Momoyu.UpdateLastClosedBannerTime ();
	}
	#endregion

	#region Interstitial

	/// <summary>
	/// Routes only by network and test flag; there is no pacing here. Networks without a helper
	/// fall through to the direct Java interstitial.
	/// </summary>
	public void ShowInterstitial () {
		if (TEST_ERSANSAN) {
			Ersansan.ShowInterstitial ();
			return;
		} else if (TEST_MGC) {
			MengGongChang.ShowInterstitial ();
			return;
		} else {
			switch (CurrentSdkType) {
				case AdSdkType.ERSANSAN:
					Ersansan.ShowInterstitial ();
					break;
				case AdSdkType.MGC:
					MengGongChang.ShowInterstitial ();
					break;
				case AdSdkType.MOMOYU:
					Momoyu.ShowInterstitial ();
					break;
				default:
					ShowInterstitialAbsolutely ();
					return;
			}
		}
	}

	private void ShowInterstitialAbsolutely () {
		LogD ("Interstitial");
		SimAdsStatus ("Interstitial", true);
		if (Application.platform != RuntimePlatform.Android || isNoAds) return;
		object [] args = new object [] { };
		UnityJo.CallStatic ("showInterstitialAd", args);
	}
	#endregion
	#region InterstitialTime

	public void ShowInterstitialTime () {
		// With the timestamp starting at 0, a call at 100 s is skipped. A call at 200 s shows and
		// moves the window, so the next one is allowed only after 380 s. The stamp is set before
		// the platform check, so Editor calls use up the window too.
		if (Time.unscaledTime - last_interstitial_time > ad_duration)
			last_interstitial_time = Time.unscaledTime;
		else
			return;

		LogD ("Interstitial");
		SimAdsStatus ("Interstitial", true);
		if (Application.platform != RuntimePlatform.Android || isNoAds) return;
		object [] args = new object [] { };
		UnityJo.CallStatic ("showInterstitialAd", args);
	}
	#endregion

	#region NewInterstitial

	public void ShowNewInterstitial () {
		// MOMOYU is delegated; for other networks the Java call happens only for PANGOLIN, and
		// everything else just logs.
		if (CurrentSdkType == AdSdkType.MOMOYU) {
			Momoyu.ShowNewInterstitial ();
			return;
		}
		LogD ("NewInterstitial");
		SimAdsStatus ("NewInterstitial", true);
		if (Application.platform != RuntimePlatform.Android || IsNoAds
		|| Instance.CurrentSdkType != AdSdkType.PANGOLIN) return;
		UnityJo.CallStatic ("showNewInterstitialAd");
	}
	#endregion
	void InitInterstitial () {
		if (Application.platform != RuntimePlatform.Android || isNoAds) return;
		object [] args = new object [] { };
		UnityJo.CallStatic ("initInterAd", args);
	}
	void LoadInterstitial () {
		if (Application.platform != RuntimePlatform.Android || isNoAds) return;
		object [] args = new object [] { };
		UnityJo.CallStatic ("loadInterstitialAd", args);
	}
	#region PlayVideo

	public static void PlayFullVideo () {
		// Only MGC, PANGOLIN and MOMOYU play anything here; any other network does nothing and
		// logs nothing.
		switch (Instance.CurrentSdkType) {
			case AdSdkType.MGC:
				MengGongChang.PlayFullVideo ();
				break;
			case AdSdkType.PANGOLIN:
				LogD ("PlayFullVideoTime(PANGOLIN)");
				SimAdsStatus ("FullVideo", true);
				if (Application.platform != RuntimePlatform.Android || isNoAds) return;
				UnityJo.CallStatic ("playFullVideo");
				break;
			case AdSdkType.MOMOYU:
				Momoyu.PlayFullVideo ();
				break;
			default:
				break;
		}
	}

	public static void PlayFullVideoTime () {
		switch (Instance.CurrentSdkType) {
			case AdSdkType.ERSANSAN:
				Ersansan.PlayFullVideoTime ();
				break;
			case AdSdkType.MGC:
				MengGongChang.PlayFullVideoTime ();
				break;
			case AdSdkType.PANGOLIN:
				// PANGOLIN paces itself with a fixed 180-second gap on a static timestamp. The
				// other networks are left to pace in their own helpers.
				if (Time.unscaledTime - last_full_screen_time > 180) {
					LogD ("PlayFullVideoTime(PANGOLIN)");
					SimAdsStatus ("FullVideo", true);
					last_full_screen_time = Time.unscaledTime;
					if (Application.platform != RuntimePlatform.Android || isNoAds) return;
					UnityJo.CallStatic ("playFullVideo");
				}
				break;
			default:
				break;
		}
	}
	/// <summary>
	/// Has no pacing and no helper routing; the Java call happens for the four listed networks and
	/// none other.
	/// </summary>
	public static void PlayFullVideoAbsolutely () {
		LogD ("PlayFullVideo");
		SimAdsStatus ("FullVideo", true);
		if (Application.platform != RuntimePlatform.Android || isNoAds) return;
		var list = new List<AdSdkType> ();
		list.Add (AdSdkType.ERSANSAN);
		list.Add (AdSdkType.MGC);
		list.Add (AdSdkType.MOMOYU);
		list.Add (AdSdkType.PANGOLIN);
		if (list.Contains (Instance.CurrentSdkType)) {
			UnityJo.CallStatic ("playFullVideo");
		}
	}

	void LoadVideo () {
		if (Application.platform != RuntimePlatform.Android || isNoAds) return;
		UnityJo.CallStatic ("loadVideo");
	}
	static void PlayRewardVideoAbsolutely () {
		if (Application.platform != RuntimePlatform.Android || isNoAds) return;
		// On HUAWEI with no video loaded, the loading view is told the result instead of playing.
		// Its second flag comes from the Java isCn call.
		if (Instance.CurrentSdkType == AdSdkType.HUAWEI && !Instance.CheckVideo ()) {
			if (UnityJo.CallStatic<bool> ("isCn")) {
				LoadingVideoAdsProcess.Instance.ProcessLoadingResult (true, true);
			} else {
				LoadingVideoAdsProcess.Instance.ProcessLoadingResult (true, false);
			}
			return;
		}
		Debug.Log ("PlayRewardVideo========");
		UnityJo.CallStatic ("playVideo");
	}

	public static void PlayVideo (Action _delegateEvent) {
		// With no ads the reward is granted immediately. Off Android this is the path taken,
		// because isNoAds is true there.
		if (isNoAds) {
			_delegateEvent?.Invoke ();
			return;
		}
		if (Application.platform != RuntimePlatform.Android || isNoAds) return;
		if (Instance.CurrentSdkType == AdSdkType.ERSANSAN || Instance.CurrentSdkType == AdSdkType.MGC) {
			if (!isShowGameAd) {
				Application.Quit ();
				return;
			}
		}
		// Only one reward callback is held; a second PlayVideo before completion replaces the
		// first, which then never runs.
		videoComplete = _delegateEvent;
		PlayRewardVideoAbsolutely ();
	}

	private static float last_cheat_video_time = 0;

	/// <summary>
	/// Shows the ad that the current network's rule names, e.g. when a prop is grabbed: only on
	/// Android with ads on, only in cheat mode when onlyCheat is set, not before minPlayTime unscaled
	/// seconds and then at most once per the rule's interval unless absolutely is set. A reward
	/// video hands onComplete to PlayVideo.
	/// </summary>
	public static void PlayCheatVideo (int minPlayTime, bool absolutely, Action onComplete, bool onlyCheat) {
		if (Application.platform != RuntimePlatform.Android || isNoAds) return;
		if (onlyCheat && !Instance.IsCheat) return;
		if (Time.unscaledTime < minPlayTime) return;
		// If the interval is 30 s and the last ad was at 100 s, a call at 120 s is skipped unless
		// absolutely is set.
		if (!absolutely && Time.unscaledTime - last_cheat_video_time < CommonCheatAd.GetTimeIntervalBySdkType ()) return;
		// The timestamp moves before dispatch, so the interval restarts even when the chosen ad
		// turns out not to be ready.
		last_cheat_video_time = Time.unscaledTime;
		switch (CommonCheatAd.GetAdTypeBySdkType ()) {
			case AdType.Interstitial:
				Instance.ShowInterstitial ();
				break;
			case AdType.FullScreenVideo:
				PlayFullVideoAbsolutely ();
				break;
			case AdType.RewardVideo:
				PlayVideo (onComplete);
				break;
			case AdType.Native:
				Instance.ShowBigNative ();
				break;
		}
	}

	bool CheckVideo () {
		if (Application.platform != RuntimePlatform.Android || isNoAds) return false;
		if (UnityJo.CallStatic<int> ("isVideoReady") > 0) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// When no video is ready, a reload is requested, but no more than once every 60 unscaled
	/// seconds. The check on the static timestamp stops repeated polling from flooding the loader.
	/// </summary>
	public bool IsVideoReady () {
		if (CheckVideo ()) {
			return true;
		}

		if (Time.unscaledTime - last_video_load_time > 60) {
			last_video_load_time = Time.unscaledTime;
			LoadVideo ();
		}
		return false;
	}

	public bool IsInterAdReady () {
		if (Application.platform != RuntimePlatform.Android || isNoAds) return false;
		if (UnityJo.CallStatic<int> ("isInterReady") > 0) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Runs the stored reward, reports its method name to Umeng when analytics is on, then clears
	/// it. A reward callback that itself calls PlayVideo has its new callback cleared here as well.
	/// </summary>
	public void WatchVideoSuccess () {
		Debug.Log ("WatchVideoSuccess event run222222222222222222");
		if (videoComplete != null) {
			Debug.Log ("WatchVideoSuccess========");
			videoComplete ();
			if (!IsNoAds) {
				if (needAnalysis) {
					if ((videoComplete != null) && (videoComplete.Method != null)) {
						Umeng.Analytics.Event ("kanshipin", videoComplete.Method.Name);
					} else {
						Debug.Log ("videoComplete.Method is null");
					}
				}
			}
			videoComplete = null;
		}
	}
	#endregion

	#region LeisureSubject
	/// <summary>
	/// 跳轉遊戲互推界面，增强跨近度
	/// </summary>
	public static void JumpLeisureSubject () {
		if (Application.platform != RuntimePlatform.Android || isNoAds) return;
		if (Instance == null) {
			Debug.LogError ("JumpLeisureSubject Failed ! Instance==null");
			return;
		}
		// The cross-promotion page exists only for OPPO and HEYGAME; other networks log an error.
		if (Instance.CurrentSdkType == AdSdkType.OPPO || Instance.CurrentSdkType == AdSdkType.HEYGAME) {
			object [] args = new object [] { };
			UnityJo.CallStatic ("jumpLeisureSubject", args);
		} else {
			Debug.LogError ("JumpLeisureSubject Failed !   CurrentSdkType==" + Instance.CurrentSdkType);
		}
	}
	#endregion
	#region GameQuit
	public void OnQuitGame () {
		if (Application.platform != RuntimePlatform.Android) return;
		// With ads off, the game shows its own confirm dialog; otherwise the Java quitGame handles
		// exit.
		if (isNoAds) {
			NoAdQuit ();
			return;
		}
		object [] args = new object [] { };
		UnityJo.CallStatic ("quitGame", args);
	}
	void NoAdQuit () {
		if (Application.platform != RuntimePlatform.Android) return;
		AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject mContext = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		// Android views must be built on the UI thread, so the dialog is created inside
		// runOnUiThread rather than on Unity's thread.
		mContext.Call ("runOnUiThread", new AndroidJavaRunnable (() => {

			// 创建AlertDialog对话框
			AndroidJavaObject builder = new AndroidJavaObject ("android.app.AlertDialog$Builder", mContext);

			// 调用setTitle设置标题
			builder.Call<AndroidJavaObject> ("setTitle", "确认退出？");

			// 调用setPositiveButton 设置确认按钮
			builder.Call<AndroidJavaObject> ("setPositiveButton", "确定", new AndroidDialogClickPositiveListener ());

			// 调用setNegativeButton设置返回按钮
			builder.Call<AndroidJavaObject> ("setNegativeButton", "取消", new AndroidDialogClickNegativelistener ());
			// 调用create并且显示
			AndroidJavaObject dialog = builder.Call<AndroidJavaObject> ("create");
			dialog.Call ("show");
		}));
	}

	class AndroidDialogClickPositiveListener : AndroidJavaProxy {
		public AndroidDialogClickPositiveListener () : base ("android.content.DialogInterface$OnClickListener") { }

		/// <summary>
		/// System.exit(0) ends the process directly, without going through Application.Quit.
		/// </summary>
		public void onClick (AndroidJavaObject dialog, int which) {
			AndroidJavaClass sys = new AndroidJavaClass ("java.lang.System");
			sys.CallStatic ("exit", 0);
		}
	}
	class AndroidDialogClickNegativelistener : AndroidJavaProxy {

		public AndroidDialogClickNegativelistener () : base ("android.content.DialogInterface$OnClickListener") { }

		/// <summary>
		/// Android's AlertDialog closes itself on a button click, so cancelling needs no code.
		/// </summary>
		public void onClick (AndroidJavaObject dialog, int which) {
		}
	}
	#endregion

	#region OtherInstall
	/// <summary>
	/// 获取meta_data里的值
	/// </summary>
	/// <param name="_meta_tag"></param>
	/// <returns></returns>
	public string GetMetaValue (string _meta_tag) {
		// Returns empty off Android or with ads off; otherwise returns whatever the Java
		// getMetaValue gives for the tag.
		if (Application.platform != RuntimePlatform.Android || isNoAds) return string.Empty;
		object [] args = new object [] { _meta_tag };
		return UnityJo.CallStatic<string> ("getMetaValue", args);
	}
	private void GetSdkType () {
		if (Application.platform != RuntimePlatform.Android) return;
		string sdkTypeStr;
		// With ads off, the Java getSdkType may throw, so the manifest entry SDK_TYPE is read
		// instead.
		if (isNoAds) {
			try {
				sdkTypeStr = UnityJo.CallStatic<string> ("getSdkType");
			} catch (Exception e) {
				Debug.Log ("try getSdkType Failed");
				Debug.Log (e);
				sdkTypeStr = getMetaDataInCurrentActivity ("SDK_TYPE");
			}
		} else {
			sdkTypeStr = UnityJo.CallStatic<string> ("getSdkType");
		}
		// Enum.Parse needs an exact AdSdkType member name. Any other text, including an empty
		// string, throws out of Init and ends Awake before CheckGameLegal and the service calls
		// run.
		sdkType = (AdSdkType) Enum.Parse (typeof (AdSdkType), sdkTypeStr);
	}

	/// <summary>
	/// 获取manifest文件里的metaData
	/// </summary>
	/// <param name="metaName"></param>
	/// <returns></returns>
	private string getMetaDataInCurrentActivity (string metaName) {
		var jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		var jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		var packageManager = new AndroidJavaClass ("android.content.pm.PackageManager");
		int GET_META_DATA = packageManager.GetStatic<int> ("GET_META_DATA");
		AndroidJavaObject packageManagerObject = jo.Call<AndroidJavaObject> ("getPackageManager");
		AndroidJavaObject appInfo = packageManagerObject.Call<AndroidJavaObject> ("getApplicationInfo", jo.Call<string> ("getPackageName"), GET_META_DATA);
		if (appInfo != null) {
			AndroidJavaObject metaData = appInfo.Get<AndroidJavaObject> ("metaData");
			if (metaData != null) {
				return metaData.Call<string> ("get", metaName);
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// 根据渠道商获取分析id
	/// </summary>
	/// <returns></returns>
	private string GetAnalysis () {
		if (Application.platform != RuntimePlatform.Android || isNoAds) return string.Empty;
		return UnityJo.CallStatic<string> ("getAnalysis");
	}
	/// <summary>
	/// 根据渠道商获取包名
	/// </summary>
	/// <returns></returns>
	private string getPredefinedPackageName () {
		if (Application.platform != RuntimePlatform.Android || isNoAds) return string.Empty;
		// The package name the channel expects; CheckGameLegal compares it with the installed
		// package.
		return UnityJo.CallStatic<string> ("getPredefinedPackageName"); ;
	}
	/// <summary>
	/// 根据渠道商获取sha1
	/// </summary>
	/// <returns></returns>
	private string getPredefinedSha1 () {
		// The stored value is passed through Sha1Utils.decode before use. The result must match
		// the colon-separated format that GetSignatureSHA1Hash produces.
		if (Application.platform != RuntimePlatform.Android || isNoAds) return string.Empty;
		string redefinedBluepr = UnityJo.CallStatic<string> ("getPredefinedBluepr");
		return Sha1Utils.decode (redefinedBluepr);
	}
	private void getRequireThreeMinutes () {
		if (Application.platform != RuntimePlatform.Android || isNoAds) return;
		// The three-minute rule is read only for ERSANSAN and is stored on the Ersansan helper.
		if (CurrentSdkType != AdSdkType.ERSANSAN) return;
		Ersansan.requireThreeMinutes = UnityJo.CallStatic<bool> ("requireThreeMinutes");
	}

	/// <summary>
	/// 显示Toast
	/// </summary>
	/// <param name="msg"></param>
	public static void showToast (string msg) {
		// The toast is built inside runOnUiThread because Android's Toast must be created on the
		// UI thread.
		if (Application.platform != RuntimePlatform.Android) return;
		AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject mContext = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		mContext.Call ("runOnUiThread", new AndroidJavaRunnable (() => {
			using (AndroidJavaClass Toast = new AndroidJavaClass ("android.widget.Toast")) {
				AndroidJavaObject toast = Toast.CallStatic<AndroidJavaObject> ("makeText", mContext, msg, 1);
				toast.Call ("show");
			}
		}));
	}

	/// <summary>
	///   震动指定时间
	/// </summary>
	/// <param name="_dur">Dur.</param>
	public void PlayVibrate (long _dur) {
		// Vibration is limited to ERSANSAN builds with ads on, and only runs when the device
		// reports a vibrator.
		if (Application.platform != RuntimePlatform.Android || IsNoAds || Instance.CurrentSdkType != AdSdkType.ERSANSAN) return;
		AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		AndroidJavaClass jcv = new AndroidJavaClass ("android.os.Vibrator");
		string VIBRATOR_SERVICE = new AndroidJavaClass ("android.content.Context").GetStatic<string> ("VIBRATOR_SERVICE");
		AndroidJavaObject jov = jo.Call<AndroidJavaObject> ("getSystemService", VIBRATOR_SERVICE);
		bool has = jov.Call<bool> ("hasVibrator");
		if (has) {
			jov.Call ("vibrate", _dur);
		}
	}

	/// <summary>
	/// 停止震动
	/// </summary>
	public void StopVibrate () {
		// Unlike PlayVibrate, this has no network or ads gate, and it skips the call when the
		// service lookup returns null.
		if (Application.platform != RuntimePlatform.Android) return;
		AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		AndroidJavaClass jcv = new AndroidJavaClass ("android.os.Vibrator");
		AndroidJavaObject jov = jo.Call<AndroidJavaObject> ("getSystemService", "vibrator");
		if (jov != null) {
			jov.Call ("cancel");
		}
	}
	#endregion

	#region HuaweiIAP
	public bool IsIapReady {
		get {
			// Purchases exist only on HUAWEI with ads on; every other case reports not ready.
			if (Application.platform != RuntimePlatform.Android || IsNoAds || CurrentSdkType != AdSdkType.HUAWEI) return false;
			return UnityJo.Call<bool> ("isIapReady");
		}
	}

	/// <summary>
	/// developer用这个方法注册id对应的买goods后的发货函数，key为产品id，重复注册会覆盖前一个。
	/// </summary>
	/// <param name="id">Goods id</param>
	/// <param name="action">deliver goods action</param>
	public void RegisterIapDeliverProductAction (string id, Action action) {
		// A second registration for the same id is ignored and the first action stays.
		if (deliverProductActions == null) {
			deliverProductActions = new Dictionary<string, Action> ();
		}
		if (!deliverProductActions.ContainsKey (id)) {
			deliverProductActions.Add (id, action);
		}
	}
	public void Buy (string id) {
		// The quit check runs before the platform gate, so it applies on every network once the
		// server has answered 99.
		if (!isShowGameAd) {
			Application.Quit ();
		}
		if (Application.platform != RuntimePlatform.Android || IsNoAds || CurrentSdkType != AdSdkType.HUAWEI) return;
		UnityJo.Call ("buy", id);
	}

	/// <summary>
	/// Looks up the product id and runs its action. An empty table, an unknown id or a null action
	/// delivers nothing, and the first two cases log an error.
	/// </summary>
	private void OnPurchaseSuccess (string id) {
		if (deliverProductActions == null || deliverProductActions.Count == 0) {
			Debug.LogError ("deliverProductActions is empty");
			return;
		}
		if (!deliverProductActions.ContainsKey (id)) {
			Debug.LogError (id + " 's deliverProductAction haven't been registered");
			return;
		}
		var action = deliverProductActions [id];
		if (action != null) {
			Debug.Log (" ************* OnPurchaseSuccess   id=" + id + " ,  Delivered !");
			action ();
		}
	}

	/// <summary>
	/// 针对消耗品的货物（如钻石之类的）基本不需要这个，因为付款成功后会自动发货的。主要针对非消耗品重装游戏后重新发货。对于consumables吃掉，对于非消耗品重新发货。
	/// </summary>
	public void QueryPurchase () {
		// As in Buy, the quit check comes before the platform and network gate.
		if (!isShowGameAd) {
			Application.Quit ();
		}
		if (Application.platform != RuntimePlatform.Android || IsNoAds || CurrentSdkType != AdSdkType.HUAWEI) return;
		UnityJo.Call ("queryPurchase");
	}
	#endregion

	#region Update
	void Update () {
		UpdateLoadAds ();
		// Ersansan's periodic interstitial check runs every frame, alongside the reload timer.
		Ersansan.CheckShowInterSanfenZhong ();
	}

	void UpdateLoadAds () {
		// The timestamp starts at 0, so the first reload happens 70 unscaled seconds after launch
		// and then every 70 seconds. This runs in addition to the load started from Start.
		if (Time.unscaledTime - last_update_load_ad > 70) {
			last_update_load_ad = Time.unscaledTime;
			LoadInterstitial ();
			LoadVideo ();
			LoadBigNativeNormal ();

			Debug.Log ("last_update_load_ad====" + last_update_load_ad);
		}
	}

	///<summary>
	///  回调类方法  测试用
	/// </summary>
	void TestSuc () {
		Debug.Log ("watch video TestSuc=====================");
	}
	#endregion

	#region CheckGameLegal
	/// <summary>
	/// 验证数据是否被修改，以及包名是否正确
	/// </summary>
	private void CheckGameLegal () {
		// Both checks call Application.Quit on mismatch, and neither stops the rest of Awake in
		// the same frame.
		if (Application.platform != RuntimePlatform.Android || isNoAds) return;
		AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		AndroidJavaClass packageManager = new AndroidJavaClass ("android.content.pm.PackageManager");
		string packageNameInThisApp = jo.Call<string> ("getPackageName");
		if (packageName == null || !packageNameInThisApp.Equals (packageName)) {
			if (IsServiceTest)
				Debug.Log ("Package name is not legal!!!!packageName==" + packageNameInThisApp + ", predefinedPackageName==" + packageName);
			Application.Quit ();
			return;
		}
		string redefinedSha1 = sha1;
		string sha1hash = GetSignatureSHA1Hash ();
		// GetSignatureSHA1Hash returns "error" on an exception and an empty string when there are
		// no signatures. The app keeps running only if the returned text equals the predefined
		// value exactly.
		if (redefinedSha1 == null || !sha1hash.Equals (redefinedSha1)) {
			if (IsServiceTest)
				Debug.Log ("Package name is not legal!!!!packageName==" + packageNameInThisApp + ", predefinedPackageName==" + packageName);
			Application.Quit ();
			return;
		}
	}
	/// <summary>
	/// Hashes only the first signing certificate and formats it as uppercase hex pairs joined by
	/// colons.
	/// </summary>
	private string GetSignatureSHA1Hash () {
		try {
			AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
			AndroidJavaClass packageManager = new AndroidJavaClass ("android.content.pm.PackageManager");
			string packageName = jo.Call<string> ("getPackageName");
			int GET_SIGNATURES = packageManager.GetStatic<int> ("GET_SIGNATURES");
			AndroidJavaObject packageManagerObject = jo.Call<AndroidJavaObject> ("getPackageManager");
			AndroidJavaObject packageInfo_S = packageManagerObject.Call<AndroidJavaObject> ("getPackageInfo", packageName, GET_SIGNATURES);
			AndroidJavaObject[] signatures = packageInfo_S.Get<AndroidJavaObject[]> ("signatures");
			AndroidJavaClass messageDigest = new AndroidJavaClass ("java.security.MessageDigest");
			AndroidJavaObject md = messageDigest.CallStatic<AndroidJavaObject> ("getInstance", "SHA1");
			AndroidJavaClass intAndroidJavaClass = new AndroidJavaClass ("java.lang.Integer");
			if (signatures != null && signatures.Length > 0) {
				byte[] digest = md.Call<byte[]> ("digest", signatures [0].Call<byte[]> ("toByteArray"));
				StringBuilder hexString = new StringBuilder ();
				for (int i = 0; i < digest.Length; i++) {
					string _str = intAndroidJavaClass.CallStatic<string> ("toHexString", 0xFF & digest [i]);
					var upperCase = _str.ToUpper ();
					// Java's toHexString drops leading zeros, so a byte 0x0A becomes "a", then
					// "A", and is padded here to "0A".
					if (upperCase.Length == 1) {
						hexString.Append ("0");
					}
					hexString.Append (upperCase);
					hexString.Append (":");
				}
				string result = hexString.ToString ();
				// Cuts the trailing colon, so a 20-byte SHA-1 digest gives 59 characters.
				return result.Substring (0, result.Length - 1);
			}
		} catch (Exception e) {
			Debug.Log ("Exception=============" + e.Message);
			return "error";
		}
		return string.Empty;
	}
	#endregion

	#region Analysis
	//以渠道商上报数据
	public void InitAnalysis () {
		// Uses the channel's analysis id as the app key and the package name as the channel id.
		// Nothing starts when the id is empty, and needAnalysis then stays false.
		if (packageName == null) return;
		analysisId = GetAnalysis ();
		if (analysisId != null && analysisId != string.Empty) {
			Debug.Log ("InitAnalysis!!!!!!!!!  analysisId=" + analysisId + " , packageName=" + packageName);
			Umeng.Analytics.StartWithAppKeyAndChannelId (analysisId, packageName);
		}
	}

	/// <summary>
	/// 是否需要上报友盟统计
	/// </summary>
	private bool needAnalysis {
		get {
			// This is the same non-empty test InitAnalysis uses, so reward reports go out only
			// when analytics was started.
			return analysisId != null && analysisId != string.Empty;
		}
	}
	#endregion

	#region EditorAd
	private void OnGUI () {
		// OnGUI can run several times per frame, and each pass calls the simulation drawers unless
		// simNoAd is set.
		SimAllAds ();
	}

	void SimAllAds () {
		if (simNoAd) return;
		SimShowInterstitial ();
		SimShowNewInterstitial ();
		SimPlayVideo ();
		SimPlayFullVideo ();
		SimShowBannerTop ();
		SimShowBannerBottom ();
		SimShowBigNativeTop ();
		SimShowBigNativeBottom ();
	}

	void CreateSimAdIfNecessary () {
		if (simAd == null) {
			// Builds a 500×500 solid blue texture once and caches it in simAd. The single Apply
			// uploads all 250,000 pixel writes together.
			simAd = new Texture2D (500, 500);
			for (int i = 0; i < simAd.width; ++i) {
				for (int j = 0; j < simAd.height; ++j) {
					simAd.SetPixel (i, j, Color.blue);
				}
			}
			simAd.Apply ();
		}
	}

	void SimShowInterstitial () {
	}

	void SimShowNewInterstitial () {
	}

	void SimPlayVideo () {
	}

	void SimPlayFullVideo () {
	}

	void SimShowBannerTop () {
	}

	void SimShowBannerBottom () {
	}

	void SimShowBigNativeTop () {
	}

	void SimShowBigNativeBottom () {
	}
	void CloseAllConflictAds (string tag) {
	}

	public static bool SimAdsStatus (string adName, bool? status = default) {
		return false;
	}

	#endregion

	#region Log

	public static void LogD (string msg) {
		// Reads DEBUG_LOG through Instance and wraps the text in a cyan rich-text color tag for
		// the Unity console.
		if (Instance.DEBUG_LOG)
			Debug.Log (string.Format ("<color=#00FFFFFF>{0}</color>", msg));
	}
	#endregion
}
