/*
 * Static read-only keys and IDs for the ad, analytics and billing plugins. AdMobController,
 * ShopController and VungleController read them.
 */
using UnityEngine;

public class PluginsConfig
{
	public static readonly string flurryApiKey = "YOUR_FLURRY_API_KEY";

	public static readonly string adColonyAppId = "YOUR_ADCOLONY_APP_ID";

	public static readonly string adColonyZoneId= "YOUR_ADCOLONY_ZONE_ID";

	public static readonly string vungleAppId = "YOUR_VUNGLE_APP_ID";

	public static readonly string googleKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
	
	public static readonly string AdMobPublisherID = "YOUR_ADMOB_PUBLISHER_ID";

	public static readonly string AdMobBannerID = "YOUR_ADMOB_BANNER_ID";

	public static readonly string AdMobInterstitalID = "YOUR_ADMOB_INTERSTITIAL_ID";
}
