// Stand-in for the Unity engine: AudioSource, AudioClip and AudioListener; playback is timed in simulated time, no sound is made.
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		AudioClip() { }

		public int samples { get; private set; }
		public int channels { get; private set; }
		public int frequency { get; private set; }
		public float length { get { return frequency > 0 ? samples / (float)frequency : 0f; } }

		// A silent clip of the given length.
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
		}
	}

	public static class AudioListener
	{
		static AudioListener() { Player.Resetting += () => volume = 1f; }

		public static float volume { get; set; } = 1f;
	}

	public class AudioSource : Behaviour
	{
		bool m_Playing;
		float m_Start;
		float m_Offset;
		float m_OneShotEnd = float.NegativeInfinity;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }

		float Rate { get { return Mathf.Abs(pitch); } }

		// Position in the clip, in seconds; a clip that does not loop ends after its length.
		float Position()
		{
			if (!m_Playing) return m_Offset;
			float len = clip != null ? clip.length : 0f;
			float pos = m_Offset + (Time.time - m_Start) * Rate;
			if (loop && len > 0f) return pos % len;
			if (pos >= len) { m_Playing = false; m_Offset = 0f; return 0f; }
			return pos;
		}

		public float time
		{
			get { return Position(); }
			set { Position(); m_Offset = value; m_Start = Time.time; }
		}

		// True while the main clip or a one-shot still sounds (Unity counts one-shots too).
		public bool isPlaying
		{
			get
			{
				if (!isActiveAndEnabled) return false;
				Position();
				return m_Playing || Time.time < m_OneShotEnd;
			}
		}

		public void Play()
		{
			if (!isActiveAndEnabled || clip == null) return;
			if (m_Playing) { Position(); if (m_Playing) m_Offset = 0f; }
			m_Playing = true;
			m_Start = Time.time;
			Player.PlayedSounds.Add(clip.name);
		}

		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (!isActiveAndEnabled || clip == null) return;
			float end = Rate > 0f ? Time.time + clip.length / Rate : float.PositiveInfinity;
			m_OneShotEnd = Math.Max(m_OneShotEnd, end);
			Player.PlayedSounds.Add(clip.name);
		}

		public void Stop()
		{
			m_Playing = false;
			m_Offset = 0f;
			m_OneShotEnd = float.NegativeInfinity;
		}
	}
}
