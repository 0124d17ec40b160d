/*
 * Keeps its object alive across scene loads and forwards app pause, resume and quit events to
 * Umeng Analytics.
 */
using UnityEngine;

public class UmengAndroidLifeCycleCallBack : MonoBehaviour
{

		void Awake ()
		{
				DontDestroyOnLoad (this.gameObject);
		}

		void OnApplicationPause (bool isPause)
		{
				if (isPause)
						Umeng.Analytics.onPause ();
				else
						Umeng.Analytics.onResume ();
		}

		void OnApplicationQuit ()
		{
				Umeng.Analytics.onKillProcess ();
		}
}
