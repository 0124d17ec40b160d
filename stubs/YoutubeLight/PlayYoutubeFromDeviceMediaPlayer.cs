// Stand-in for YoutubeLight's PlayYoutubeFromDeviceMediaPlayer and RequestResolver (the device's video
// player): the address given is the one to play; it is handed to Handheld.PlayFullScreenMovie, which
// records it. No movie can be shown here, so playback never reports that it ended.
using System;
using System.Collections;
using UnityEngine;

namespace YoutubeLight
{
	public class RequestResolver : MonoBehaviour
	{
	}

	public class PlayYoutubeFromDeviceMediaPlayer : MonoBehaviour
	{
		public RequestResolver resolver;
		// 0 is Unity's FullScreenMovieControlMode.Full.
		public FullScreenMovieControlMode m_ControlMode;
		public bool m_Ready;
		public string m_FinalURL;

		public void PlayVideo(string url)
		{
			m_FinalURL = url;
			m_Ready = true;
		}

		// onEnd is never called: the movie never ends here.
		public IEnumerator Play(string url, Action onEnd)
		{
			Handheld.PlayFullScreenMovie(url, Color.black, m_ControlMode, FullScreenMovieScalingMode.Fill);
			yield break;
		}
	}
}
