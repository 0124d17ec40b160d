// Stand-in for the Unity engine: Animator (parameters, states and layer weights as data), AnimatorStateInfo, Animation and AnimationClip; nothing is animated.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		internal int m_NameHash;
		internal float m_Start;
		internal float m_StartNormalized;
		internal float m_Speed;

		public bool IsName(string name) { return m_NameHash != 0 && Animator.StringToHash(name) == m_NameHash; }
		// No clips are known, so each state lasts one second.
		public float length { get { return 1f; } }
		public float normalizedTime { get { return m_StartNormalized + (Time.time - m_Start) * m_Speed / length; } }
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<int, object> m_Parameters = new Dictionary<int, object>();
		readonly Dictionary<int, float> m_LayerWeights = new Dictionary<int, float>();
		readonly Dictionary<int, AnimatorStateInfo> m_States = new Dictionary<int, AnimatorStateInfo>();

		public float speed { get; set; } = 1f;

		// A stable hash of the name (FNV-1a), so the same name always gives the same int.
		public static int StringToHash(string name)
		{
			unchecked
			{
				uint h = 2166136261;
				foreach (char c in name ?? "") { h ^= c; h *= 16777619; }
				return (int)h;
			}
		}

		public void SetBool(string name, bool value) { m_Parameters[StringToHash(name)] = value; }
		public void SetBool(int id, bool value) { m_Parameters[id] = value; }
		public bool GetBool(string name) { return m_Parameters.TryGetValue(StringToHash(name), out var v) && v is bool b && b; }
		public void SetInteger(string name, int value) { m_Parameters[StringToHash(name)] = value; }
		public int GetInteger(string name) { return m_Parameters.TryGetValue(StringToHash(name), out var v) && v is int i ? i : 0; }
		public void SetFloat(string name, float value) { m_Parameters[StringToHash(name)] = value; }
		public float GetFloat(string name) { return m_Parameters.TryGetValue(StringToHash(name), out var v) && v is float f ? f : 0f; }
		// With no state machine nothing consumes a trigger, so it stays set.
		public void SetTrigger(string name) { m_Parameters[StringToHash(name)] = true; }

		// Layer 0 weighs 1 and the others 0 until set.
		public float GetLayerWeight(int layerIndex) { return m_LayerWeights.TryGetValue(layerIndex, out var w) ? w : (layerIndex == 0 ? 1f : 0f); }
		public void SetLayerWeight(int layerIndex, float weight) { m_LayerWeights[layerIndex] = weight; }

		// Only Play changes the state a layer reports; a layer never played reports no state.
		public void Play(string stateName) { Play(stateName, -1, 0f); }
		public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }
		public void Play(string stateName, int layer, float normalizedTime)
		{
			if (layer < 0) layer = 0;
			if (float.IsInfinity(normalizedTime) || float.IsNaN(normalizedTime)) normalizedTime = 0f;
			m_States[layer] = new AnimatorStateInfo { m_NameHash = StringToHash(stateName), m_Start = Time.time, m_StartNormalized = normalizedTime, m_Speed = speed };
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return m_States.TryGetValue(layerIndex, out var s) ? s : new AnimatorStateInfo { m_Start = Time.time, m_Speed = speed };
		}

		public bool IsInTransition(int layerIndex) { return false; }
	}

	public class AnimationClip : Object
	{
		public float length { get; set; }
	}

	public class Animation : Behaviour
	{
		bool m_Playing;
		float m_Start;

		public AnimationClip clip { get; set; }

		// Playing lasts the default clip's length in simulated time.
		public bool isPlaying
		{
			get
			{
				if (m_Playing && (clip == null || Time.time - m_Start >= clip.length)) m_Playing = false;
				return m_Playing;
			}
		}

		public bool Play()
		{
			if (clip == null) return false;
			m_Playing = true;
			m_Start = Time.time;
			return true;
		}

		public void Stop() { m_Playing = false; }
	}
}
