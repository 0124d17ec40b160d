// Stand-in for the SuperAwesome publisher SDK (AwesomeAds, SAVideoAd, SAEvent): no video ad is ever
// available or played, and the callback is kept but never called.
using System;

namespace tv.superawesome.sdk.publisher
{
	public enum SAEvent
	{
		adClosed
	}

	public static class AwesomeAds
	{
		public static void init(bool loggingEnabled) { }
	}

	public static class SAVideoAd
	{
		private static Action<int, SAEvent> callback;

		public static void setConfigurationProduction() { }
		public static void setOrientationLandscape() { }
		public static void disableBackButton() { }
		public static void disableCloseButton() { }
		public static void enableCloseAtEnd() { }

		public static bool hasAdAvailable(int placementId) { return false; }

		public static void load(int placementId) { }

		public static void play(int placementId) { }

		public static void setCallback(Action<int, SAEvent> value) { callback = value; }
	}
}
