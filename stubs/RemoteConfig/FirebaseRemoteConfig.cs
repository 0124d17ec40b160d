// Stand-in for the remote-config service (Firebase Remote Config, with Firebase.Extensions' ContinueWithOnMainThread): the fetch is a Task reading the values from /RemoteConfig of the promotion server (https://functions.example, mapped by the player's address map); the active values live for the run and stay until an activation replaces them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using UnityEngine;

namespace Firebase.RemoteConfig
{
	public struct ConfigValue
	{
		public string StringValue;
		public long LongValue { get { long v; return long.TryParse(StringValue, out v) ? v : 0; } }
		public bool BooleanValue { get { return StringValue == "true"; } }
	}

	public static class FirebaseRemoteConfig
	{
		static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		static Dictionary<string, string> s_Fetched, s_Active = new Dictionary<string, string>();

		/// <summary>Reads every value from the server on a worker thread; a failed fetch faults the task and keeps no values.</summary>
		public static Task FetchAsync()
		{
			s_Fetched = null;
			string url = Player.MapAddress("https://functions.example/RemoteConfig");
			Task task = Task.Run(async () => s_Fetched = JsonConvert.DeserializeObject<Dictionary<string, string>>(await s_Client.GetStringAsync(url)));
			Player.TrackRequest(task);
			return task;
		}

		/// <summary>Makes the fetched values the active ones; true when there were new values to activate.</summary>
		public static bool ActivateFetched()
		{
			if (s_Fetched == null) return false;
			s_Active = s_Fetched;
			s_Fetched = null;
			return true;
		}

		/// <summary>The active value of a key; an empty string when it has none.</summary>
		public static ConfigValue GetValue(string key)
		{
			string value;
			return new ConfigValue { StringValue = s_Active.TryGetValue(key, out value) ? value : string.Empty };
		}
	}
}

namespace Firebase.Extensions
{
	public static class TaskExtension
	{
		/// <summary>Runs the continuation on the main thread (in a frame, from a helper object) once the task has ended.</summary>
		public static Task ContinueWithOnMainThread(this Task task, Action<Task> continuation)
		{
			GameObject go = new GameObject("FirebaseMainThread");
			UnityEngine.Object.DontDestroyOnLoad(go);
			MainThreadContinuation runner = go.AddComponent<MainThreadContinuation>();
			runner.StartCoroutine(runner.Run(task, continuation));
			return runner.m_Done.Task;
		}
	}

	public class MainThreadContinuation : MonoBehaviour
	{
		internal readonly TaskCompletionSource<bool> m_Done = new TaskCompletionSource<bool>();

		internal IEnumerator Run(Task task, Action<Task> continuation)
		{
			do yield return null; while (!task.IsCompleted);
			Destroy(gameObject);
			continuation(task);
			m_Done.SetResult(true);
		}
	}
}
