// Stand-in for the Unity engine: simulated Time, injected Input and touches, and the Screen.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Keeps simulated clock, injected input and screen values in static fields, which Reset
	/// returns to their startup values.
	/// </summary>
	public static class Time
	{
		internal static float s_Time, s_UnscaledTime, s_DeltaTime, s_UnscaledDeltaTime, s_FixedTime;
		internal static bool s_InFixedStep;
		static float s_TimeScale = 1f;

		public static float time { get { return s_InFixedStep ? s_FixedTime : s_Time; } }
		public static float deltaTime { get { return s_InFixedStep ? fixedDeltaTime : s_DeltaTime; } }
		public static float unscaledTime { get { return s_UnscaledTime; } }
		public static float unscaledDeltaTime { get { return s_UnscaledDeltaTime; } }
		/// <summary>
		/// Gives the simulated unscaled time, unlike Unity, which measures real time since startup.
		/// </summary>
		public static float realtimeSinceStartup { get { return s_UnscaledTime; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get { return s_TimeScale; } set { s_TimeScale = Mathf.Max(0f, value); } }

		internal static void Reset()
		{
			s_Time = s_UnscaledTime = s_DeltaTime = s_UnscaledDeltaTime = s_FixedTime = 0f;
			s_TimeScale = 1f;
			fixedDeltaTime = 0.02f;
			s_InFixedStep = false;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		Mouse0 = 323, Mouse1, Mouse2
	}

	public static class Input
	{
		internal static Touch[] s_Touches = new Touch[0];
		internal static HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>(), s_KeysHeld = new HashSet<KeyCode>();
		internal static Vector3 s_MousePosition;
		internal static Vector2 s_MouseDelta;

		public static int touchCount { get { return s_Touches.Length; } }
		public static Touch[] touches { get { return (Touch[])s_Touches.Clone(); } }

		public static Touch GetTouch(int index)
		{
			if (index < 0 || index >= s_Touches.Length) throw new ArgumentException("Index out of bounds.");
			return s_Touches[index];
		}

		public static Vector3 mousePosition { get { return s_MousePosition; } }

		public static bool GetKeyDown(KeyCode key) { return s_KeysDown.Contains(key); }
		public static bool GetKey(KeyCode key) { return s_KeysHeld.Contains(key); }

		/// <summary>"Mouse X"/"Mouse Y" follow the touch's movement, scaled as Unity's default axis (0.1). "Horizontal"
		/// (left/right arrows, a/d) and "Vertical" (down/up arrows, s/w) are Unity's default keyboard axes, -1, 0 or 1
		/// without their smoothing.</summary>
		public static float GetAxis(string axisName)
		{
			if (axisName == "Mouse X") return s_MouseDelta.x * 0.1f;
			if (axisName == "Mouse Y") return s_MouseDelta.y * 0.1f;
			if (axisName == "Horizontal") return Keys(KeyCode.RightArrow, KeyCode.D) - Keys(KeyCode.LeftArrow, KeyCode.A);
			if (axisName == "Vertical") return Keys(KeyCode.UpArrow, KeyCode.W) - Keys(KeyCode.DownArrow, KeyCode.S);
			return 0f;
		}

		static float Keys(KeyCode key, KeyCode alt) { return GetKey(key) || GetKey(alt) ? 1f : 0f; }

		/// <summary>Unity's default button "Jump" (space), and "ResetObject", the button the game's ForcedReset reads, on R.</summary>
		static readonly Dictionary<string, KeyCode> s_Buttons = new Dictionary<string, KeyCode> { ["Jump"] = KeyCode.Space, ["ResetObject"] = KeyCode.R };

		public static bool GetButton(string buttonName) { return s_Buttons.TryGetValue(buttonName, out KeyCode k) && GetKey(k); }
		public static bool GetButtonDown(string buttonName) { return s_Buttons.TryGetValue(buttonName, out KeyCode k) && GetKeyDown(k); }

		internal static void Reset()
		{
			s_Touches = new Touch[0];
			s_KeysDown.Clear();
			s_KeysHeld.Clear();
			s_MousePosition = Vector3.zero;
			s_MouseDelta = Vector2.zero;
		}
	}

	public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5, Landscape = 3 }

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1920 by 1080 in this stub, unlike Unity, which reports the actual screen size.
		/// </summary>
		public static int width { get { return 1920; } }
		public static int height { get { return 1080; } }
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
	}
}
