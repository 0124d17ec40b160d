// Stand-in for the Unity engine: UnityEvent, UnityEvent<T0> and the UnityAction delegates.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEventBase
	{
		internal readonly List<Delegate> m_Calls = new List<Delegate>();

		internal void Add(Delegate call) { if (call != null) m_Calls.Add(call); }
		internal void Remove(Delegate call) { m_Calls.RemoveAll(c => c.Equals(call)); }
		// Listeners added or removed while the event runs take effect from the next Invoke, as in Unity.
		internal Delegate[] Snapshot() { return m_Calls.ToArray(); }

		public void RemoveAllListeners() { m_Calls.Clear(); }
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { Add(call); }
		public void RemoveListener(UnityAction call) { Remove(call); }
		public void Invoke()
		{
			foreach (var c in Snapshot()) ((UnityAction)c)();
		}
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { Add(call); }
		public void Invoke(T0 arg0)
		{
			foreach (var c in Snapshot()) ((UnityAction<T0>)c)(arg0);
		}
	}
}
