// Stand-in for the Unity engine: Animator (parameters, states and layer weights as data), AnimatorStateInfo, Animation and AnimationClip; nothing is animated.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		internal int m_NameHash;

		public bool IsName(string name) { return m_NameHash != 0 && Animator.StringToHash(name) == m_NameHash; }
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
		public void SetFloat(string name, float value) { m_Parameters[StringToHash(name)] = value; }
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
			m_States[layer] = new AnimatorStateInfo { m_NameHash = StringToHash(stateName) };
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return m_States.TryGetValue(layerIndex, out var s) ? s : new AnimatorStateInfo();
		}

		public bool IsInTransition(int layerIndex) { return false; }
	}

	public class AnimationClip : Object { }

	public class Animation : Behaviour
	{
		public AnimationClip clip { get; set; }

		public bool Play() { return clip != null; }

		public void Stop() { }
	}
}
