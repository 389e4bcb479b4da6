/// <summary>
/// The game's ad and store settings. Put the real IDs and links here before a release.
/// </summary>
public static class Adpack {
	public const string Unity_ID = "UNITY_ADS_GAME_ID";
	public const string AD_MOB_ID = "AD_MOB_BANNER_ID";
	public const string AD_MOB_INTERSTITIAL_ID = "AD_MOB_INTERSTITIAL_ID";
	public const string apploving = "APPLOVIN_SDK_KEY";
	public const string PACKAGE_NAME = "PACKAGE_NAME";
	public const string MORE_APPS_URL = "https://play.google.com/store/apps/developer?id=DEVELOPER_ID";
	public const string confunfb = "https://www.facebook.com/FACEBOOK_PAGE_ID";
	public const string confuntwitter = "https://twitter.com/TWITTER_ID";
}
