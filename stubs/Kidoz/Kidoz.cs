// Stand-in for the Kidoz ad SDK (KidozSDK.Kidoz): never initialised, no rewarded ad loads or shows,
// and none of its events fire.
using System;

namespace KidozSDK
{
	public static class Kidoz
	{
		public static event Action<string> rewardedReady;
		public static event Action<string> rewardedOnLoadFail;
		public static event Action<string> rewardedOnNoOffers;
		public static event Action<string> onRewardedDone;

		public static void SetiOSAppPauseOnBackground(bool pause) { }

		public static bool isInitialised() { return false; }

		public static void loadRewardedAd(bool autoShow) { }

		public static void showRewarded() { }
	}
}
