/*
 * Base for the cross-promotion downloader. Once remote config is fetched, it requests a server
 * JSON describing the promoted apps and queues an icon PNG and a background PNG for each app.
 * After the downloads finish, it parses the stored JSON and calls the subclass Setup.
 */
using System.Collections.Generic;
using UnityEngine;
using Firebase.RemoteConfig;

public class CrossPromoteVideoBase : UniversalServerAdverts<CrossPromoteDataFinal>
{
	public AppInfo					m_Info;

	protected const string			m_InfoUrl = "https://crosspromote.example/CrossPromote";
	protected CrossPromoteDataFinal m_CrossPromoteInfo = null;

	public bool						m_AdsReady = false;
	/// <summary>
	/// Kept in PlayerPrefs with a default of 0, so the rotation continues across sessions; every
	/// read and write goes through PlayerPrefs.
	/// </summary>
	protected int m_CrossPromoAdIndex { get { return PlayerPrefs.GetInt("CrossPromoAdIndex", 0); } set { PlayerPrefs.SetInt("CrossPromoAdIndex", value); } }

	public CrossPromoteVideoBase() : base("CrossPromoteInfo") {}

	public bool IsReady()
	{
		return m_AdsReady;
	}

	protected virtual void Awake()
	{
		InitRemoteConfigBase.m_OnDataFetched += Init;
	}

	private string GetCachedVersion()
	{
		return PlayerPrefs.GetString("CrossPromoteVersion", "0");
	}

	private void SaveChacheVersion(string value)
	{
		PlayerPrefs.SetString("CrossPromoteVersion", value);
		// Save writes prefs to disk right away instead of waiting for the application to exit.
		PlayerPrefs.Save();
	}

	protected override string GetPersistentPath()
	{
		return Application.persistentDataPath + "/CrossPromote/";
	}

	protected virtual void Init(bool newRemoteConfigValues)
	{
		string version = FirebaseRemoteConfig.GetValue(InitRemoteConfigBase.CROSS_PROMO_VERSION).StringValue;
		if (version != GetCachedVersion()) DownloadMainJson(version);
		else LoadFromPersistentIfPossible();
	}

	protected override void RequestPngs(CrossPromoteDataFinal objects)
	{
		if (objects != null && objects.Array != null && objects.Array.Length > 0)
		{
			m_PngRequests = new List<PngRequest>();
			foreach (var crossPromoteData in objects.Array)
			{				
				// Requests are named AppName plus Icon or Background, the same names Setup loads
				// with a .png suffix.
				AddPngRequest(crossPromoteData.IconURL, crossPromoteData.AppName + "Icon");
				AddPngRequest(crossPromoteData.BackgroundUrl, crossPromoteData.AppName + "Background");
			}
		}
		else
		{
			// With no entries, the JSON request is cleared and no images are queued.
			m_JsonRequest = null;
		}
	}

	protected override void DownloadMainJson(string version)
	{
		// Sends the serialized app info together with the given version.
		m_JsonRequest = new CrossPromoteJsonRequest(m_InfoUrl, JsonUtility.ToJson(m_Info), version);
		Request(m_JsonRequest);
	}

	protected void LoadFromPersistentIfPossible()
	{
		// Any parse or setup exception is swallowed, so bad stored JSON never reaches the caller.
		try
		{
			if (PlayerPrefs.HasKey(m_PrefsKey))
			{
				string resultJson = PlayerPrefs.GetString(m_PrefsKey);
				m_CrossPromoteInfo = JsonUtility.FromJson<CrossPromoteDataFinal>(resultJson);
				Setup();
			}
		}
		catch (System.Exception)
		{

		}
	}

	protected override void DownloadedSuccessfull()
	{
		SaveChacheVersion(FirebaseRemoteConfig.GetValue(InitRemoteConfigBase.CROSS_PROMO_VERSION).StringValue);
		LoadFromPersistentIfPossible();
	}

	protected virtual void Setup()
	{

	}
}
