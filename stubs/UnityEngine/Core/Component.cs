// Stand-in for the Unity engine: Component, Behaviour and MonoBehaviour (enabled state, Invoke, coroutines).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject { get { return m_GameObject; } }

		public Transform transform { get { return m_GameObject.m_Transform; } }

		public override string name { get { return m_GameObject != null ? m_GameObject.name : base.name; } set { if (m_GameObject != null) m_GameObject.name = value; else base.name = value; } }

		public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }

		public bool CompareTag(string tag) { return m_GameObject.CompareTag(tag); }

		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }

		public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }

		public Component GetComponent(string type) { return m_GameObject.GetComponent(type); }

		public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }

		public Component[] GetComponents(Type type) { return m_GameObject.GetComponents(type); }

		public void GetComponents<T>(List<T> results) { m_GameObject.GetComponents(results); }

		public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }

		public T GetComponentInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentInChildren<T>(includeInactive); }

		public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(); }

		public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }

		public T GetComponentInParent<T>() { return m_GameObject.GetComponentInParent<T>(); }

		public T[] GetComponentsInParent<T>(bool includeInactive = false) { return m_GameObject.GetComponentsInParent<T>(includeInactive); }

		public void SendMessage(string methodName, object value = null) { m_GameObject.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		internal bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				if (this is MonoBehaviour mb) Player.EnabledChanged(mb);
			}
		}

		public bool isActiveAndEnabled { get { return m_Enabled && m_GameObject != null && m_GameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken, m_EnableCalled, m_Started;

		public static void print(object message) { Debug.Log(message); }

		public void Invoke(string methodName, float time) { Player.AddInvoke(this, methodName, time, -1f); }

		public void InvokeRepeating(string methodName, float time, float repeatRate) { Player.AddInvoke(this, methodName, time, repeatRate); }

		public void CancelInvoke() { Player.CancelInvoke(this, null); }

		public void CancelInvoke(string methodName) { Player.CancelInvoke(this, methodName); }

		public bool IsInvoking() { return Player.IsInvoking(this, null); }

		public bool IsInvoking(string methodName) { return Player.IsInvoking(this, methodName); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Player.StartCoroutine(this, routine); }

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			object result = Player.Send(this, methodName, value == null ? new object[0] : new[] { value });
			return result is IEnumerator e ? StartCoroutine(e) : null;
		}

		public void StopCoroutine(IEnumerator routine) { Player.StopCoroutines(this, c => c.m_Root == routine); }

		public void StopCoroutine(Coroutine routine) { Player.StopCoroutines(this, c => c == routine); }

		public void StopCoroutine(string methodName) { Player.StopCoroutines(this, c => c.m_MethodName == methodName); }

		public void StopAllCoroutines() { Player.StopCoroutines(this, c => true); }
	}
}
