// Stand-in for the ironSource ad SDK (IronSource.Agent, IronSourceAdUnits, IronSourceEvents, IronSourcePlacement):
// no rewarded video is ever available or shown, so the reward event never fires.
using System;

public class IronSource
{
	public static IronSource Agent { get; } = new IronSource();

	public void init(string appKey, params string[] adUnits) { }

	public void showRewardedVideo(string placementName) { }

	public bool isRewardedVideoAvailable() { return false; }

	public void onApplicationPause(bool isPaused) { }
}

public static class IronSourceAdUnits
{
	public const string REWARDED_VIDEO = "rewardedvideo";
}

public class IronSourcePlacement
{
}

public static class IronSourceEvents
{
	// Never raised: no ad plays here.
	public static event Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;
}
