// Stand-in for the Unity engine: the player (host's driver). Runs the game's scripts frame by frame in Unity's
// order, holds the scene table, injects touches, keys and UI clicks, and resets the whole engine between runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public static class Player
	{
		internal static readonly List<GameObject> s_GameObjects = new List<GameObject>();
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
		static readonly List<KeyValuePair<Object, float>> s_DelayedDestroys = new List<KeyValuePair<Object, float>>();
		static readonly List<Object> s_PendingDestroys = new List<Object>();
		internal static readonly List<KeyValuePair<string, Action>> s_Scenes = new List<KeyValuePair<string, Action>>();
		internal static int s_ActiveScene = -1;
		static int s_BuildDepth;
		static int s_RequestedScene = -1;
		static AsyncOperation s_SceneOp;
		static readonly List<Task> s_Requests = new List<Task>();
		static readonly SortedDictionary<int, Finger> s_Fingers = new SortedDictionary<int, Finger>();
		static readonly HashSet<KeyCode> s_PendingKeys = new HashSet<KeyCode>(), s_HeldKeys = new HashSet<KeyCode>();
		static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();

		class InvokeEntry { public MonoBehaviour owner; public string method; public float due, repeat; }
		class Finger { public Vector2 pos, last; public TouchPhase next = TouchPhase.Began; }

		/// <summary>The platform the game believes it runs on; the desktop player of this machine unless told otherwise.</summary>
		public static RuntimePlatform Platform = DesktopPlatform();
		public static string PersistentDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "unity-player");
		public static SystemLanguage? SystemLanguage;
		/// <summary>Address prefixes mapped to others (longest prefix wins), so that the game's servers answer on this machine.</summary>
		public static readonly Dictionary<string, string> AddressMap = new Dictionary<string, string>();
		public static string LastOpenedUrl;
		public static bool QuitRequested { get; private set; }
		public static bool HasQuit { get; private set; }
		public static bool PointerOverUI { get; private set; }
		public static bool EchoConsole = true;
		public static readonly List<string> ConsoleLines = new List<string>();
		/// <summary>Exceptions thrown by the game's messages, callbacks and coroutines (logged, as Unity does, and kept here).</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();
		/// <summary>The clips audio sources started (Play and PlayOneShot), by name, in order.</summary>
		public static readonly List<string> PlayedSounds = new List<string>();
		internal static event Action Resetting;

		static RuntimePlatform DesktopPlatform()
		{
			if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows)) return RuntimePlatform.WindowsPlayer;
			if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX)) return RuntimePlatform.OSXPlayer;
			return RuntimePlatform.LinuxPlayer;
		}

		// ---- host API -------------------------------------------------------------------------------------

		/// <summary>Clears every object and all engine state, and starts a fresh run with its own persistent data path.</summary>
		public static void Reset(string persistentDataPath)
		{
			// The last run's objects are gone (fake null), as in a new process: the game's singletons re-take their slots.
			foreach (GameObject go in s_GameObjects) { go.m_Destroyed = true; foreach (Component c in go.m_Components) c.m_Destroyed = true; }
			s_GameObjects.Clear();
			s_Coroutines.Clear();
			s_Invokes.Clear();
			s_DelayedDestroys.Clear();
			s_PendingDestroys.Clear();
			s_Scenes.Clear();
			s_Requests.Clear();
			s_Fingers.Clear();
			s_PendingKeys.Clear();
			s_HeldKeys.Clear();
			s_ActiveScene = -1;
			s_RequestedScene = -1;
			s_SceneOp = null;
			s_BuildDepth = 0;
			s_FixedAccumulator = 0f;
			Platform = DesktopPlatform();
			PersistentDataPath = persistentDataPath;
			System.IO.Directory.CreateDirectory(persistentDataPath);
			SystemLanguage = null;
			AddressMap.Clear();
			LastOpenedUrl = null;
			QuitRequested = HasQuit = PointerOverUI = false;
			ConsoleLines.Clear();
			Exceptions.Clear();
			PlayedSounds.Clear();
			Time.Reset();
			Input.Reset();
			// The fixed seed makes every run draw the same random numbers; Unity seeds its
			// generator differently on each launch.
			Random.InitState(0);
			Resetting?.Invoke();
		}

		/// <summary>The objects at the top of the hierarchy, in the order they were made.</summary>
		public static GameObject[] RootObjects() { return AllGameObjects().Where(g => g.transform.m_Parent == null).ToArray(); }

		/// <summary>Registers a scene of the build: its index, name and the code that builds its objects.</summary>
		public static void RegisterScene(int index, string name, Action build)
		{
			while (s_Scenes.Count <= index) s_Scenes.Add(new KeyValuePair<string, Action>(null, null));
			s_Scenes[index] = new KeyValuePair<string, Action>(name, build);
		}

		/// <summary>Loads a scene at once, as the player does with the first scene of the build.</summary>
		public static void LoadScene(int index) { DoLoadScene(index); }

		public static void Step(int frames = 1)
		{
			for (int i = 0; i < frames && !HasQuit; i++) Frame();
		}

		public static void RunSeconds(float seconds) { Step(Mathf.CeilToInt(seconds * 60f - 0.0001f)); }

		/// <summary>Steps frames until the condition holds (checked before each frame); false if it never did.</summary>
		public static bool StepUntil(Func<bool> condition, int maxFrames = 3600)
		{
			for (int i = 0; i < maxFrames && !HasQuit; i++)
			{
				if (condition()) return true;
				Frame();
			}
			return condition();
		}

		/// <summary>A finger touches the screen at a screen position (Began on the next frame, then Stationary).</summary>
		public static void TouchDown(int fingerId, Vector2 screenPosition)
		{
			s_Fingers[fingerId] = new Finger { pos = screenPosition, last = screenPosition };
		}

		public static void TouchMove(int fingerId, Vector2 screenPosition)
		{
			if (!s_Fingers.TryGetValue(fingerId, out Finger f)) return;
			f.pos = screenPosition;
			if (f.next != TouchPhase.Began) f.next = TouchPhase.Moved;
		}

		public static void TouchUp(int fingerId)
		{
			if (s_Fingers.TryGetValue(fingerId, out Finger f)) f.next = TouchPhase.Ended;
		}

		/// <summary>A key pressed for one frame.</summary>
		public static void PressKey(KeyCode key) { s_PendingKeys.Add(key); }

		/// <summary>A key goes down (GetKeyDown on the next frame, then GetKey) and stays down until KeyUp.</summary>
		public static void KeyDown(KeyCode key) { s_HeldKeys.Add(key); }

		public static void KeyUp(KeyCode key) { s_HeldKeys.Remove(key); }

		/// <summary>A UI click on an object: its pointer handlers (EventTrigger entries, Button.onClick) get down, up and click.</summary>
		public static void Click(GameObject target)
		{
			if (target == null || !target.activeInHierarchy) return;
			// PointerOverUI is true only while this click's handlers run and false at every other
			// moment, the game's Update included; in Unity it stays true as long as the pointer
			// rests over UI.
			PointerOverUI = true;
			try
			{
				PointerEventData data = new PointerEventData(EventSystem.current);
				// Only the target's own components receive the events; Unity passes a pointer
				// event up the hierarchy to the nearest ancestor that has a handler for it.
				foreach (IPointerDownHandler h in Handlers<IPointerDownHandler>(target)) Guard(() => h.OnPointerDown(data));
				foreach (IPointerUpHandler h in Handlers<IPointerUpHandler>(target)) Guard(() => h.OnPointerUp(data));
				foreach (IPointerClickHandler h in Handlers<IPointerClickHandler>(target)) Guard(() => h.OnPointerClick(data));
			}
			finally { PointerOverUI = false; }
		}

		static IEnumerable<T> Handlers<T>(GameObject target)
		{
			return target.GetComponents<T>().Where(h => !(h is Behaviour b) || b.isActiveAndEnabled);
		}

		public static void Log(string line)
		{
			ConsoleLines.Add(line);
			if (EchoConsole) Console.WriteLine(line);
		}

		public static string MapAddress(string url)
		{
			if (url == null) return null;
			string best = null;
			foreach (string prefix in AddressMap.Keys)
				if (url.StartsWith(prefix, StringComparison.Ordinal) && (best == null || prefix.Length > best.Length)) best = prefix;
			return best == null ? url : AddressMap[best] + url.Substring(best.Length);
		}

		public static void RequestQuit() { QuitRequested = true; }

		public static void TrackRequest(Task task) { lock (s_Requests) s_Requests.Add(task); }

		// ---- objects and activation ------------------------------------------------------------------------

		internal static void Register(GameObject go) { s_GameObjects.Add(go); }

		internal static List<GameObject> AllGameObjects() { return s_GameObjects.Where(g => !g.m_Destroyed).ToList(); }

		internal static void BeginBuild() { s_BuildDepth++; }

		internal static void EndBuild()
		{
			if (--s_BuildDepth > 0) return;
			foreach (GameObject go in s_GameObjects.ToList())
				if (go.transform.m_Parent == null && go.activeInHierarchy) Activate(go);
		}

		internal static void Activate(GameObject go)
		{
			if (s_BuildDepth > 0 || !go.activeInHierarchy) return;
			foreach (Component c in go.m_Components.ToList())
				if (c is MonoBehaviour mb) ActivateComponent(mb);
			foreach (Transform child in go.transform.m_Children.ToList())
				if (child.m_GameObject.m_ActiveSelf) Activate(child.m_GameObject);
		}

		internal static void ActivateComponent(MonoBehaviour mb)
		{
			if (s_BuildDepth > 0 || mb.m_Destroyed || !mb.gameObject.activeInHierarchy) return;
			if (!mb.m_Awoken)
			{
				mb.m_Awoken = true;
				Send(mb, "Awake");
			}
			if (mb.m_Enabled && !mb.m_EnableCalled && !mb.m_Destroyed && mb.gameObject.activeInHierarchy)
			{
				mb.m_EnableCalled = true;
				Send(mb, "OnEnable");
			}
		}

		internal static void Deactivate(GameObject go)
		{
			foreach (Component c in go.m_Components.ToList())
				if (c is MonoBehaviour mb)
				{
					StopCoroutines(mb, x => true);
					DisableComponent(mb);
				}
			foreach (Transform child in go.transform.m_Children.ToList())
				if (child.m_GameObject.m_ActiveSelf) Deactivate(child.m_GameObject);
		}

		static void DisableComponent(MonoBehaviour mb)
		{
			if (!mb.m_EnableCalled) return;
			mb.m_EnableCalled = false;
			Send(mb, "OnDisable");
		}

		internal static void EnabledChanged(MonoBehaviour mb)
		{
			if (mb.m_Enabled) ActivateComponent(mb);
			else DisableComponent(mb);
		}

		internal static void ScheduleDestroy(Object obj, float t)
		{
			if (t > 0f) s_DelayedDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
			else if (!s_PendingDestroys.Contains(obj)) s_PendingDestroys.Add(obj);
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.m_Destroyed) return;
			if (obj is GameObject go)
			{
				if (go.activeInHierarchy) Deactivate(go);
				DestroyTree(go);
				if (go.transform.m_Parent != null) go.transform.m_Parent.m_Children.Remove(go.transform);
			}
			else if (obj is Component c && !(c is Transform))
			{
				if (c is MonoBehaviour mb)
				{
					StopCoroutines(mb, x => true);
					DisableComponent(mb);
					if (mb.m_Awoken) Send(mb, "OnDestroy");
				}
				c.m_Destroyed = true;
				c.gameObject.m_Components.Remove(c);
			}
			else if (obj is Transform tr) DestroyNow(tr.gameObject);
			else obj.m_Destroyed = true;
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Transform child in go.transform.m_Children.ToList()) DestroyTree(child.m_GameObject);
			foreach (Component c in go.m_Components.ToList())
			{
				if (c is MonoBehaviour mb)
				{
					StopCoroutines(mb, x => true);
					s_Invokes.RemoveAll(i => i.owner == mb);
					if (mb.m_Awoken) Send(mb, "OnDestroy");
				}
				c.m_Destroyed = true;
			}
			go.m_Destroyed = true;
		}

		// ---- messages ---------------------------------------------------------------------------------------

		static MethodInfo FindMethod(Type type, string name, int argCount)
		{
			string key = type.FullName + ":" + name + ":" + argCount;
			if (s_Methods.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argCount);
				if (found != null) break;
			}
			s_Methods[key] = found;
			return found;
		}

		/// <summary>Calls a message on a script by name (any visibility, most-derived first); exceptions are logged and kept.</summary>
		internal static object Send(MonoBehaviour mb, string name, params object[] args)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, args.Length);
			if (m == null && args.Length == 1) m = FindMethod(mb.GetType(), name, 0);
			if (m == null) return null;
			try
			{
				object result = m.Invoke(mb, m.GetParameters().Length == 0 ? null : args);
				if (result is IEnumerator e && m.ReturnType == typeof(IEnumerator) && (name == "Start" || name.StartsWith("OnTrigger")))
					return StartCoroutine(mb, e);
				return result;
			}
			catch (TargetInvocationException ex) { Report(ex.InnerException); }
			return null;
		}

		static void Guard(Action action)
		{
			try { action(); }
			catch (Exception ex) { Report(ex); }
		}

		static void Report(Exception ex)
		{
			Exceptions.Add(ex);
			Log(ex.GetType().Name + ": " + ex.Message + "\n" + ex.StackTrace);
		}

		static List<MonoBehaviour> LiveScripts()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in s_GameObjects.ToList())
				if (!go.m_Destroyed && go.activeInHierarchy)
					foreach (Component c in go.m_Components.ToList())
						if (c is MonoBehaviour mb && mb.m_Enabled && mb.m_Awoken) list.Add(mb);
			return list;
		}

		static void Broadcast(string message, bool startedOnly, params object[] args)
		{
			foreach (MonoBehaviour mb in LiveScripts())
				if ((!startedOnly || mb.m_Started) && !mb.m_Destroyed && mb.m_Enabled && mb.gameObject.activeInHierarchy)
					Send(mb, message, args);
		}

		internal static void SendToObject(GameObject go, string message, object arg)
		{
			// Disabled scripts are skipped here, so they miss trigger messages, while Unity
			// delivers trigger messages to disabled MonoBehaviours too.
			foreach (Component c in go.m_Components.ToList())
				if (c is MonoBehaviour mb && mb.m_Enabled && mb.m_Awoken && !mb.m_Destroyed) Send(mb, message, arg);
		}

		// ---- coroutines and Invoke ----------------------------------------------------------------------------

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) return null;
			Coroutine c = new Coroutine { m_Owner = owner, m_Root = routine };
			c.m_Stack.Push(routine);
			s_Coroutines.Add(c);
			Advance(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> match)
		{
			foreach (Coroutine c in s_Coroutines.Where(c => c.m_Owner == owner && match(c)).ToList())
			{
				c.m_Done = true;
				s_Coroutines.Remove(c);
			}
		}

		static void Advance(Coroutine c)
		{
			while (!c.m_Done)
			{
				IEnumerator top = c.m_Stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception ex) { Report(ex); moved = false; c.m_Stack.Clear(); }
				if (c.m_Done) return;
				if (!moved)
				{
					if (c.m_Stack.Count > 0) c.m_Stack.Pop();
					if (c.m_Stack.Count == 0) { c.m_Done = true; s_Coroutines.Remove(c); return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { c.m_Stack.Push(nested); continue; }
				c.m_Wait = y;
				if (y is WaitForSeconds w) c.m_WaitUntil = Time.time + w.m_Seconds;
				return;
			}
		}

		static bool Ready(Coroutine c, string phase)
		{
			object w = c.m_Wait;
			if (w is WaitForEndOfFrame) return phase == "end";
			if (w is WaitForFixedUpdate) return phase == "fixed";
			if (phase != "update") return false;
			if (w is WaitForSeconds) return Time.time >= c.m_WaitUntil;
			if (w is CustomYieldInstruction cy) return !cy.keepWaiting;
			if (w is AsyncOperation op) return op.isDone;
			if (w is Coroutine other) return other.m_Done;
			return true;
		}

		static void ResumeCoroutines(string phase)
		{
			foreach (Coroutine c in s_Coroutines.ToList())
			{
				if (c.m_Done || c.m_Owner.m_Destroyed) continue;
				bool ready;
				try { ready = Ready(c, phase); }
				catch (Exception ex) { Report(ex); ready = true; }
				if (ready) Advance(c);
			}
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
		{
			s_Invokes.Add(new InvokeEntry { owner = owner, method = method, due = Time.time + Mathf.Max(0f, time), repeat = repeat });
		}

		static void RunInvokes()
		{
			foreach (InvokeEntry i in s_Invokes.ToList())
			{
				if (i.owner.m_Destroyed) { s_Invokes.Remove(i); continue; }
				if (Time.time < i.due || !s_Invokes.Contains(i)) continue;
				if (i.repeat > 0f) i.due += i.repeat;
				else s_Invokes.Remove(i);
				Send(i.owner, i.method);
			}
		}

		// ---- scenes ---------------------------------------------------------------------------------------

		internal static string SceneName(int index) { return index >= 0 && index < s_Scenes.Count ? s_Scenes[index].Key : null; }

		internal static int SceneIndex(string name)
		{
			int i = s_Scenes.FindIndex(s => s.Key == name);
			if (i < 0) Log("Error: Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
			return i;
		}

		internal static void RequestScene(int index, AsyncOperation op)
		{
			if (index < 0 || index >= s_Scenes.Count || s_Scenes[index].Value == null) return;
			s_RequestedScene = index;
			s_SceneOp = op;
		}

		static void DoLoadScene(int index)
		{
			foreach (GameObject go in s_GameObjects.ToList())
				if (!go.m_Destroyed && go.transform.m_Parent == null && !go.m_DontDestroyOnLoad) DestroyNow(go);
			s_GameObjects.RemoveAll(g => g.m_Destroyed);
			s_ActiveScene = index;
			BeginBuild();
			try { s_Scenes[index].Value(); }
			finally { EndBuild(); }
		}

		static void ProgressSceneLoad()
		{
			if (s_RequestedScene < 0) return;
			AsyncOperation op = s_SceneOp;
			if (op != null)
			{
				// Progress rises by 0.45 per frame up to 0.9, so a load requested during one frame
				// reaches 0.45 at that frame's end and the scene is built at the end of the next
				// frame when activation is allowed; Unity's time to reach 0.9 depends on the work
				// the load does.
				op.progress = Mathf.Min(0.9f, op.progress + 0.45f);
				if (op.progress < 0.9f || !op.allowSceneActivation) return;
			}
			int index = s_RequestedScene;
			s_RequestedScene = -1;
			s_SceneOp = null;
			DoLoadScene(index);
			op?.Complete();
		}

		// ---- the frame --------------------------------------------------------------------------------------

		static void WaitForRequests()
		{
			Task[] pending;
			lock (s_Requests) { pending = s_Requests.ToArray(); s_Requests.Clear(); }
			if (pending.Length > 0) Task.WaitAll(pending.Select(t => t.ContinueWith(_ => { })).ToArray(), TimeSpan.FromSeconds(15));
		}

		static void FeedInput()
		{
			List<Touch> touches = new List<Touch>();
			Vector2 delta = Vector2.zero;
			foreach (var pair in s_Fingers.ToList())
			{
				Finger f = pair.Value;
				Touch t = new Touch { fingerId = pair.Key, position = f.pos, deltaPosition = f.pos - f.last, phase = f.next, deltaTime = Time.s_UnscaledDeltaTime };
				touches.Add(t);
				if (f.next == TouchPhase.Ended) s_Fingers.Remove(pair.Key);
				f.last = f.pos;
				f.next = TouchPhase.Stationary;
				Input.s_MousePosition = f.pos;
				delta = t.deltaPosition;
			}
			Input.s_Touches = touches.ToArray();
			Input.s_MouseDelta = delta;
			HashSet<KeyCode> keys = new HashSet<KeyCode>(s_HeldKeys);
			keys.UnionWith(s_PendingKeys);
			s_PendingKeys.Clear();
			Input.s_KeysDown = new HashSet<KeyCode>(keys.Except(Input.s_KeysHeld));
			Input.s_KeysHeld = keys;
		}

		static float s_FixedAccumulator;

		static void Frame()
		{
			// Every frame blocks until each tracked request task has finished, or 15 seconds pass,
			// so a request started in one frame is complete before the next frame's scripts run;
			// in Unity a request takes as many real-time frames as it needs.
			WaitForRequests();
			// Each frame lasts exactly 1/60 second whatever the wall clock does, so RunSeconds(1)
			// runs ceil(60 - 0.0001) = 60 frames, while Unity measures each frame's real duration.
			Time.s_UnscaledDeltaTime = 1f / 60f;
			Time.s_DeltaTime = Time.s_UnscaledDeltaTime * Time.timeScale;
			Time.s_Time += Time.s_DeltaTime;
			Time.s_UnscaledTime += Time.s_UnscaledDeltaTime;
			FeedInput();

			foreach (MonoBehaviour mb in LiveScripts())
				if (!mb.m_Started && !mb.m_Destroyed && mb.m_Enabled && mb.gameObject.activeInHierarchy)
				{
					mb.m_Started = true;
					Send(mb, "Start");
				}

			s_FixedAccumulator += Time.s_DeltaTime;
			while (s_FixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
			{
				s_FixedAccumulator -= Time.fixedDeltaTime;
				Time.s_FixedTime += Time.fixedDeltaTime;
				Time.s_InFixedStep = true;
				try
				{
					Broadcast("FixedUpdate", true);
					Physics2D.Step();
					ResumeCoroutines("fixed");
				}
				finally { Time.s_InFixedStep = false; }
			}

			Broadcast("Update", true);
			RunInvokes();
			ResumeCoroutines("update");
			Broadcast("LateUpdate", true);
			Broadcast("OnGUI", true);
			ResumeCoroutines("end");

			foreach (var d in s_DelayedDestroys.ToList())
				if (Time.s_Time >= d.Value) { s_DelayedDestroys.Remove(d); ScheduleDestroy(d.Key, 0f); }
			foreach (Object o in s_PendingDestroys.ToList()) DestroyNow(o);
			s_PendingDestroys.Clear();
			s_GameObjects.RemoveAll(g => g.m_Destroyed);

			ProgressSceneLoad();

			if (QuitRequested && !HasQuit)
			{
				// After OnApplicationQuit the run just ends with every object left in place,
				// whereas Unity then sends OnDisable and OnDestroy to the scene's scripts.
				Broadcast("OnApplicationQuit", false);
				PlayerPrefs.Save();
				HasQuit = true;
				Log("Application.Quit: the run ends.");
			}
		}
	}
}
