using UnityEngine;

public class AdMobController : SingletonBehaviour<AdMobController>
{
	private bool skip;
	private static bool objectCreated = false;
	
	private void OnEnable()
	{
		AdMobAndroidManager.interstitialReceivedAdEvent += DisplayInterstitial;
	}
	
	private void OnDisable()
	{
		AdMobAndroidManager.interstitialReceivedAdEvent -= DisplayInterstitial;
	}
	
	private void Awake()
	{
		if (!objectCreated)
		{
			objectCreated = true;
			instance_ = this;
			DontDestroyOnLoad(gameObject);			
		}
		else
		{
			DestroyImmediate(gameObject);
		}
		
		AdMobAndroid.init(PluginsConfig.AdMobPublisherID);
		AdMobAndroid.setTestDevices(new string[] { "TEST_DEVICE_ID" });
	}
	
	// Use this for initialization
	void Start()
	{
		if (RemoveAds())
			return;
		RequestInterstitial();
		createBanner();		
	}
	
	//Crea un smart banner bottom_screen
	public void createBanner()
	{
		if (RemoveAds())
			return;
		AdMobAndroid.createBanner(PluginsConfig.AdMobBannerID, AdMobAndroidAd.smartBanner, AdMobAdPlacement.BottomCenter);
	}
	
	//Crea un banner top_screen con tama de 320x50
	public void createCreate320x50banner()
	{
		if (RemoveAds())
			return;
		AdMobAndroid.createBanner(PluginsConfig.AdMobBannerID, AdMobAndroidAd.phone320x50, AdMobAdPlacement.TopCenter);
	}
	
	//Crea un banner bottom_screen con tama de 300x250
	public void createCreate320x250banner()
	{
		if (RemoveAds())
			return;
		AdMobAndroid.createBanner(AdMobAndroidAd.tablet300x250, AdMobAdPlacement.BottomCenter);
	}
	
	//Destruye el banner actual
	public void DestroyBanner()
	{
		AdMobAndroid.destroyBanner();
	}

	//Refresca el contenido del ad actual
	public void RefreshAd()
	{
		AdMobAndroid.refreshAd();
	}

	//Sirve para solicitar un nuevo Interstitial
	public void RequestInterstitial()
	{
		if (RemoveAds())
			return;
		AdMobAndroid.requestInterstital(PluginsConfig.AdMobInterstitalID);
	}

	//Retorna si el Interstitial esta Ready o no (True/False)
	public bool IsInterstitialReady()
	{
		return AdMobAndroid.isInterstitalReady();
	}

	//Muestra el Interstitial actual
	public void DisplayInterstitial()
	{
		if (RemoveAds())
			return;
		AdMobAndroid.displayInterstital();
	}

	//Oculta el ad banner actual
	public static void HideBanner()
	{
		AdMobAndroid.hideBanner(true);
	}

	//Muestra el ad banner actual
	public static void ShowBanner()
	{
		if (RemoveAds())
			return;
		AdMobAndroid.hideBanner(false);
	}
	
	public static bool RemoveAds()
	{
		return (PlayerPrefs.GetInt("ra") == 1);
	}
	
	public static void showGameOverAd()
	{
		if (!instance_.skip)
		{
			instance_.RequestInterstitial();
			instance_.skip = true;
		} else 
		{
			instance_.skip = false;
		}
	}
	
	public static void showMainMenuAd()
	{
		instance_.RequestInterstitial();
	}
}
