/*
 * Tests for the menu scene, each started by Menu with cleared prefs. They tap named buttons
 * through Run, then check the prefs that are written, the objects shown, the audio volumes and the
 * ad calls recorded in the log. startLog holds what the single Program.Start printed, so start-up
 * ads can be checked from any test.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class MenuTests {

	[Fact]
	public void MusicPlaysAtHalfVolumeAndOnePlayerIsKept(){
		Race();
		Menu();
		// A race and a return to the menu still leave exactly one music manager.
		Object[] music = Object.FindObjectsOfType(typeof(MusicManager));
		Assert.Single(music);
		AudioSource source = ((MusicManager)music[0]).GetComponent<AudioSource>();
		Assert.True(source.isPlaying);
		Assert.Equal(0.5f, source.volume);
	}

	[Fact]
	public void SoundToggleFlipsThePrefAndEverythingFollows(){
		Menu();
		Run("tap sound");
		// The default of 1 makes a missing pref count as on, so reading 0 proves that the toggle
		// wrote it.
		Assert.Equal(0, PlayerPrefs.GetInt("sound", 1));
		// The true argument takes in inactive objects too, so hidden buttons are also muted.
		Assert.All(GameObject.Find("UI Root").transform.GetComponentsInChildren<UIPlaySound>(true), s => Assert.Equal(0, s.volume));
		Assert.True(Shown("off") && !Shown("on"));
		Assert.Equal(0, MusicManager.instance.GetComponent<AudioSource>().volume);
		Run("tap sound");
		Assert.True(Shown("on") && !Shown("off"));
		Assert.Equal(0.5f, MusicManager.instance.GetComponent<AudioSource>().volume);
	}

	[Fact]
	public void StartShowsTheRacePanelAndUpgradeItsPanel(){
		Menu();
		Assert.Contains("panels: race cash", Run("tap start"));
		Menu();
		Assert.Contains("panels: upgrade cash", Run("tap upgradecar"));
	}

	[Fact]
	public void ALockedCarIsBoughtThenTaken(){
		Menu();
		Run("tap shop", "tap car1");
		Assert.True(Shown("model1") && !Shown("model0") && Shown("buy") && Shown("price"));
		// Tapping a locked car that is already selected keeps the shop open and leaves the chosen
		// car at 0.
		Assert.Contains("panels: shoppanel", Run("tap car1"));
		Assert.Equal(0, PlayerPrefs.GetInt("car"));
		Run("tap buy");
		Assert.Equal(1, PlayerPrefs.GetInt("c_u1"));
		Assert.False(Shown("buy"));
		Assert.Contains("panels: main", Run("tap car1"));
		Assert.Equal(1, PlayerPrefs.GetInt("car"));
	}

	[Fact]
	public void PowerupChoiceIsSavedAndAppliedInTheNextRace(){
		Menu();
		Run("tap shop", "tap shield", "tap shield");
		// Tapping the same powerup twice clears the choice, which is stored as -1.
		Assert.Equal(-1, PlayerPrefs.GetInt("p"));
		Run("tap doublescore");
		Assert.Equal(0, PlayerPrefs.GetInt("p"));
		Assert.True(GameObject.Find("doublescore").transform.FindChild("ON").gameObject.activeInHierarchy);
		Run("key p", "tap car1", "tap car0", "tap buy");
		Assert.Equal(1, PlayerPrefs.GetInt("d_u"));
		Assert.False(Shown("buy") || Shown("price"));
		Race();
		Run("wait 3");
		int plain = game.score;
		Race("tap shop", "tap doublescore", "tap car0");
		Run("wait 3");
		// Double score gives twice the plain score, give or take one point for rounding.
		Assert.InRange(game.score, 2 * plain - 1, 2 * plain + 1);
		Race("tap shop", "tap shield", "tap car0");
		game.DamagePlayer(0.2f, true);
		// With the shield, 0.2 damage takes 0.4 down to 0.3, so only half of it lands.
		Assert.Equal(0.3f, game.playerHP, 3);
		Race("tap shop", "tap boost", "tap car0");
		Assert.True(game.playerCarBehaviour.speedMultipler > 1);
	}

	[Fact]
	public void FreeCoinsAddFiveHundredOnce(){
		Menu();
		Run("tap freecoins");
		Assert.Equal(500, PlayerPrefs.GetInt("tg"));
		// The button is gone after the first use, so a second tap finds no object.
		Assert.StartsWith("no object", Run("tap freecoins"));
	}

	[Fact]
	public void AVideoRewardsFiveHundred(){
		Menu();
		Run("tap video");
		Assert.Equal(500, PlayerPrefs.GetInt("tg"));
		Assert.Contains("VungleAndroid.displayAdvert", log.ToString());
	}

	[Fact]
	public void LabelsShowLivesAndCash(){
		Menu();
		PlayerPrefs.SetInt("li", 3);
		PlayerPrefs.SetInt("tg", 70);
		PlayerPrefs.SetInt("nu", 2);
		PlayerPrefs.SetInt("ni", 1);
		// Reloading the menu makes its labels read the prefs set after Menu.
		Engine.Load(0);
		Assert.Contains("coins=70 lives=3 nukes=2 nitros=1 revives=3", Run("wait 0.02"));
	}

	[Fact]
	public void OwnedProductsAreConsumedAndCredited(){
		Menu();
		Run("tap restore");
		// With no purchases owned, a restore credits nothing.
		Assert.Equal(0, PlayerPrefs.GetInt("tg"));
		GoogleIAB.purchases.Add(new GooglePurchase { productId = "coin_pack_3", purchaseState = GooglePurchase.GooglePurchaseState.Purchased });
		GoogleIAB.purchases.Add(new GooglePurchase { productId = "remove_ads", purchaseState = GooglePurchase.GooglePurchaseState.Purchased });
		Assert.Contains("coins=25000 lives=1 nukes=2 nitros=1", Run("tap restore"));
		Assert.Equal(1, PlayerPrefs.GetInt("ra"));
		// Each restored product is consumed, which empties the purchase list.
		Assert.Empty(GoogleIAB.purchases);
	}

	[Fact]
	public void AdsShowInTheMenuAndEveryOtherGameOverAndNotWhenRemoved(){
		Menu();
		Assert.Contains("AdMobAndroid.displayInterstital", startLog);
		Assert.Contains("AdMobAndroid.createBanner", startLog);
		Assert.Contains("VungleAndroid.init", startLog);
		Assert.Contains("PlayHavenManager.ContentRequest more_games", startLog);
		Assert.Contains("PlayHavenManager.ContentRequest more_games", log.ToString());
		string ads = "";
		// Two game overs in a row. The log is gathered so that the banner-hiding pattern and the
		// single interstitial request can be checked across both.
		for (int i = 0; i < 2; i++){
			Race();
			game.DamagePlayer(1, true);
			Run("wait 3");
			ads += log;
		}
		Assert.Contains("AdMobAndroid.hideBanner True", ads);
		Assert.Contains("AdMobAndroid.hideBanner False", ads);
		Assert.Single(ads.Split('\n'), l => l.StartsWith("AdMobAndroid.requestInterstital"));
		Menu();
		PlayerPrefs.SetInt("ra", 1);
		// Cleared so that only the output of the reload with "ra" set is checked.
		log.GetStringBuilder().Clear();
		Engine.Load(0);
		Run("wait 0.02");
		Assert.DoesNotContain("hideBanner False", log.ToString());
		Assert.DoesNotContain("more_games", log.ToString());
	}

	[Fact]
	public void TheMenuRoadLoopsAndTheCameraSways(){
		Menu();
		Vector3 camera = GameObject.Find("camera").transform.position;
		Run("wait 5");
		Assert.NotEqual(camera.x, GameObject.Find("camera").transform.position.x);
		// After 5 seconds the road is still between 0 and 40 and above 0, which shows that it
		// loops back.
		Assert.InRange(GameObject.Find("road").transform.position.z, 0, 40);
		Assert.True(GameObject.Find("road").transform.position.z > 0);
	}

	[Fact]
	public void KeyPDeletesAllPrefs(){
		Menu();
		Run("tap freecoins", "key p");
		Assert.Equal(0, PlayerPrefs.GetInt("tg"));
		Assert.Equal(0, PlayerPrefs.GetInt("c_u0"));
	}

	[Fact]
	public void SteeringChoiceIsSaved(){
		Menu();
		Run("tap start", "tap wheel");
		Assert.Equal(2, PlayerPrefs.GetInt("steering"));
		Run("tap arrows");
		Assert.Equal(1, PlayerPrefs.GetInt("steering"));
	}

	[Fact]
	public void PlayLoadsTheGameWithTheChosenCar(){
		Menu();
		PlayerPrefs.SetInt("car", 2);
		Assert.Equal("game", Go());
		// Car 2 starts a race with 0.8 hit points.
		Assert.Equal(0.8f, game.playerHP, 3);
	}
}
