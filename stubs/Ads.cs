// Stand-in for the five ad networks' plug-ins (Unity Ads, AdMob, Heyzap, AppLovin, Chartboost), which cannot be
// had here: the members the game calls. They set up and are asked, and never have an ad: every "is it ready"
// answers false. Each call prints one line, so a run shows which networks a screen asks.
using AdNetworks;

namespace AdNetworks
{
	static class Log
	{
		public static void Say(string call) => Console.WriteLine("ads: " + call);
		public static bool No(string call) { Say(call + " false"); return false; }
	}
}

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static void Initialize(string gameId) => Log.Say("Advertisement.Initialize");
		public static bool IsReady() => Log.No("Advertisement.IsReady");
		public static void Show() => Log.Say("Advertisement.Show");
	}
}

namespace admob
{
	public enum AdSize { SmartBanner }
	public enum AdPosition { TOP_CENTER }

	public class Admob
	{
		static readonly Admob instance = new();
		public static Admob Instance() => instance;
		public void initAdmob(string bannerId, string interstitialId) => Log.Say("Admob.initAdmob");
		public void showBannerRelative(AdSize size, AdPosition position, int marginY, string name) => Log.Say("Admob.showBannerRelative");
		public void removeBanner(string name) => Log.Say("Admob.removeBanner");
		public void loadInterstitial() => Log.Say("Admob.loadInterstitial");
		public bool isInterstitialReady() => Log.No("Admob.isInterstitialReady");
		public void showInterstitial() => Log.Say("Admob.showInterstitial");
	}
}

namespace Heyzap
{
	public static class HeyzapAds
	{
		public const int FLAG_NO_OPTIONS = 0;
		public static void Start(string publisherId, int options) => Log.Say("HeyzapAds.Start");
	}

	public static class HZInterstitialAd
	{
		public static void fetch(string tag) => Log.Say("HZInterstitialAd.fetch");
		public static bool IsAvailable() => Log.No("HZInterstitialAd.IsAvailable");
		public static void Show() => Log.Say("HZInterstitialAd.Show");
	}
}

namespace ChartboostSDK
{
	public enum CBLocation { HomeScreen }

	public static class Chartboost
	{
		public static void showInterstitial(CBLocation location) => Log.Say("Chartboost.showInterstitial " + location);
	}
}

public static class AppLovin
{
	public static void SetSdkKey(string key) => Log.Say("AppLovin.SetSdkKey");
	public static void InitializeSdk() => Log.Say("AppLovin.InitializeSdk");
	public static void SetUnityAdListener(string gameObjectName) => Log.Say("AppLovin.SetUnityAdListener");
	public static void PreloadInterstitial() => Log.Say("AppLovin.PreloadInterstitial");
	public static bool HasPreloadedInterstitial() => Log.No("AppLovin.HasPreloadedInterstitial");
	public static void ShowInterstitial() => Log.Say("AppLovin.ShowInterstitial");
}
