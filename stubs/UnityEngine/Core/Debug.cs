// Stand-in for the Unity engine: Debug (console output) and the inspector attributes the scripts carry.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Player.Log(message == null ? "Null" : message.ToString()); }
		/// <summary>
		/// Warnings and errors reach the same console list as plain logs, told apart only by a text
		/// prefix; Unity keeps the message unchanged and records its log type. DrawLine and DrawRay
		/// draw nothing.
		/// </summary>
		public static void LogWarning(object message) { Player.Log("Warning: " + (message == null ? "Null" : message.ToString())); }
		public static void LogError(object message) { Player.Log("Error: " + (message == null ? "Null" : message.ToString())); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)] public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}
}
