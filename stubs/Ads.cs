// Stand-ins for the ad services, which are not rebuilt here:
// - Unity Ads (UnityEngine.Advertisements): a video is always ready and "plays" at once, reporting Finished.
// - AdMob (GoogleMobileAds.Api): a banner request is only noted in the log; nothing is shown.
// - maio (the static class Maio): never has an ad to show and raises no event.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		public static bool IsReady(string placementId) { return true; }
		public static void Show(string placementId, ShowOptions options)
		{
			if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
		}
	}
}

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Bottom }

	public class AdSize
	{
		readonly string name;
		AdSize(string name) { this.name = name; }
		public static readonly AdSize Banner = new AdSize("Banner");
		public static readonly AdSize SmartBanner = new AdSize("SmartBanner");
		public override string ToString() { return name; }
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public static class MobileAds
	{
		public static void Initialize(string appId) { }
	}

	public class BannerView
	{
		readonly AdSize size;
		readonly AdPosition position;
		public BannerView(string adUnitId, AdSize size, AdPosition position) { this.size = size; this.position = position; }
		public void LoadAd(AdRequest request) { UnityEngine.Debug.Log("AdMob banner requested: " + size + " at " + position); }
	}
}

#pragma warning disable CS0067 // the events are never raised: maio never has an ad here
public static class Maio
{
	public enum FailReason { Unknown }
	public static event Action<string, int, bool, string> OnFinishedAd;
	public static event Action<string, FailReason> OnFailed;
	public static void SetAdTestMode(bool testMode) { }
	public static void Start(string mediaId) { }
	public static bool CanShow(string zoneId) { return false; }
	public static void Show(string zoneId) { }
}
