/*
 * Declares adaptive, video and audio type enums, each valued from zero.
 */
using UnityEngine;
using UnityEngine.Networking;

namespace YoutubeLight
{
	public enum AdaptiveType
	{
		None, Audio, Video
	}

	public enum VideoType
	{
		Mobile, Flash, Mp4, WebM, Unknown
	}

	public enum AudioType
	{
		Aac, Mp3, Vorbis, Unknown
	}
}
