// Stand-in for the Umeng analytics SDK (Umeng.Analytics): reports nothing.
namespace Umeng
{
	public static class Analytics
	{
		public static void StartWithAppKeyAndChannelId(string appKey, string channelId) { }
		public static void Event(string eventId, string label) { }
		public static void onPause() { }
		public static void onResume() { }
		public static void onKillProcess() { }
	}
}
