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
		GameObject yesObject, noObject, titleObject;
		try {
			yesObject = TipPanl.transform.Find ("TipPanl").transform.Find ("Yes").gameObject;
			noObject = TipPanl.transform.Find ("TipPanl").transform.Find ("No").gameObject;
			titleObject = TipPanl.transform.Find ("TipPanl").transform.Find ("Title").gameObject;
		} catch (NullReferenceException) {
			Debug.LogError ("TipPanl的子物体未找到, 请检查预制体");
			throw;
		}

		yesObject.GetComponent<Button> ().onClick.AddListener (delegate() {
			if (showVideo) {
				CytarenSdk.PlayVideo (Action);
			} else 
				Action ();
			// With video, Action is handed to PlayVideo instead of running here, and the panel is
			// destroyed at once without waiting for the video.
			Destroy (TipPanl);
		});

		noObject.GetComponent<Button> ().onClick.AddListener (delegate() {
			Destroy (TipPanl);
		});
		(titleObject.GetComponent<Text> ()).text = tipTitle;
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

public enum BannerType
{
    NONE,
    ShowBannerBottom,
    ShowBannerTop,
}

public enum GameOSType
{
    Android,
    iOS,
    iOSFree,
}
public enum ConfigSlot
{
    APP_ID,         //APPID

    //mgc
    MGC_APPID,      //MGC触宝渠道号 根据这个广告已知是android的
    
    MOMOYU_APP_ID,

    APP_KEY,        //key App的标识，保证唯一，六到十位字符,8chars
        
    app_key,        //4399的app_key
        
    APP_SECRET,     //接入凭证			//ironSource的广告初始化需要
        
    APP_MEDIA,      //OPPO申请应用在（测试应用URL后出现的参数）
        
    PUBLIC_KEY,		//接入凭证 只有小米才需要
        
    SPLASH_ID,      //开屏ID 

    //插屏广告
    INTERSTITIAL_ID,    //插屏ID
    NEW_INTERSTITIAL_ID,//新插屏ID

    //视频广告
    FULL_SCREEN_ID,     //全屏视频ID					
    REWARD_VIDEO_ID,    //激励视频ID

    BANNER_ID,          //Banner广告ID
    NATIVE_ID,          //原生广告ID
    NATIVE_ICON_ID,     //原生广告图片ID

    ANALYSIS,           //友盟统计ID		//没有用到是访问不到的
    BLUEPR,             //bugly友盟统计ai  //安心打ai
    SERVICE_ID,

    //重要信息
    RUAN_ZHU_NO,        //OPPO需要
    COMPANY_NAME,       //公司 作者
    PACKAGE_NAME,       //游戏的软件包名

    SPLASH_TITLE,       //开屏背景图名称
    SPLASH_ORIENTATION, //开屏方向   SA平台需要
    GAME_ORIENTATION,   //游戏方向

    IS_APP,             //是通用还是安卓
    IS_CN,              //是进入44等开关


    REQUIRE_THREE_MINUTES,  //需要间隔3分钟
    RIGHT_AGE,          //适合年龄
    HUAWEI_ONLY,        //只有华为

    ONLY_PANGOLIN,
    PRIVACY_COMPANY_NAME,   //隐私上传公司名称
}
[Serializable]
public struct ClickBanner
{
    public string Name;
    public string Description;
    public string IconUrl;
    public string ClickUrl;
    public string VideoUrl;
    public string ButtonText;
}
[Serializable]
public struct GrownUpLanguage
{
    public string Language;
    public string Title;
    public string Content;
    public string Content2;
    public string HowToPlay1;
    public string HowToPlay2;
    public string HowToPlay3;
    public string HowToPlay4;
    public string Footer;
    public string Instructions;
}
