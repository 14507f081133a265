/*
 * Tests that play whole races through the Play helpers. Each test starts from the menu with
 * cleared prefs and the same random seed, through Race, or through Menu, some prefs and then Go.
 * It then uses Run to give taps, key presses, tilts and waits. It asserts on GameManager and
 * BonusManager state, on saved prefs, on which named objects are shown, and on the screen text and
 * log that the commands produce.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class GameTests {

	/// <summary>
	/// Looked up on each use, because every Race loads a new game scene with a new player object.
	/// </summary>
	static Transform player { get { return GameObject.Find("player").transform; } }

	[Fact]
	public void TheChosenCarSpawnsAsPlayerAndTheCameraFollows(){
		Race();
		// The default car starts a race with 0.4 hit points, checked to three decimal places.
		Assert.Equal(0.4f, game.playerHP, 3);
		Assert.Equal("Player", player.gameObject.tag);
		float speed = game.speed;
		Run("wait 1");
		// The speed at spawn must be at least 10 and must have risen after one second of play.
		Assert.True(game.speed > speed && speed >= 10);
		Assert.Equal(player.position.z - 5, Camera.main.transform.position.z, 2);
		Assert.Contains("AdMobAndroid.hideBanner True", log.ToString());
	}

	[Fact]
	public void ScoreGrowsAndDoublesInTheOppositeLane(){
		Race();
		Run("wait 3");
		int ownLane = game.score;
		// Race clears the prefs and reseeds the random again, so this run matches the first one
		// except for the single move to lane 1.
		Race("tap start", "tap arrows");
		Assert.Contains("lane 1", Run("press left", "release left", "wait 3"));
		// In the other lane the score grows by more than 1.4 times the own-lane score, which
		// leaves margin below an exact doubling.
		Assert.True(ownLane > 0 && game.score > ownLane * 1.4f);
	}

	[Fact]
	public void TiltChangesLanesAndSpeedUpToTheUpgradedMaximum(){
		Menu();
		// Set after Menu has cleared the prefs and before Go starts the race, so the race reads
		// this value.
		PlayerPrefs.SetInt("c_us0", 4);
		Go();
		Assert.Contains("lane 3", Run("tilt 0.6 0 -1", "wait 0.2"));
		Run("tilt 0 0 -1", "wait 4");
		Assert.InRange(game.speedMultiplier, 1.15f, 1.2f);
	}

	[Fact]
	public void ArrowsAndWheelChangeLanes(){
		Race("tap start", "tap arrows");
		Assert.Contains("lane 3", Run("press right", "wait 0.1", "release right", "wait 0.5"));
		Race("tap start", "tap wheel");
		Assert.Contains("lane 3", Run("drag wheel 100", "wait 0.1", "release wheel"));
		// Releasing the wheel resets the steering value to 0.
		Assert.Equal(0, TouchSteering.instance.steerValue);
	}

	[Fact]
	public void TrafficComesInLanesAndIsRemovedBehind(){
		Race();
		Run("wait 8");
		Assert.NotEmpty(MobBehaviour.activeMobs);
		foreach (GameObject mob in MobBehaviour.activeMobs){
			// On every live mob, the sign of its speed matches the side of the road it is on.
			Assert.Equal(mob.transform.position.x < 0, mob.GetComponent<MobBehaviour>().speed < 0);
			// Traffic more than 15 units behind the player has been removed.
			Assert.True(mob.transform.position.z > player.position.z - 15);
		}
	}

	[Fact]
	public void BarriersAndTrafficDamageThePlayer(){
		Race("tap start", "tap arrows");
		Run("press left", "wait 0.04", "release left", "wait 3");
		// One hit takes the 0.4 starting hit points down to 0.3.
		Assert.Equal(0.3f, game.playerHP, 3);
		Assert.Contains("lane 2", Run("wait 0.02"));
		Assert.Contains("lane 1", Run("press left", "release left", "wait 9.5"));
		Assert.Equal(0.1f, game.playerHP, 3);
		Assert.True(Played("hitsound"));
	}

	[Fact]
	public void CoinsAddScoreChargeAndFlyToTheCorner(){
		Race();
		Run("wait 8");
		Assert.True(game.coins > 0 && game.score > 9 * game.coins);
		// Each coin adds 0.04 charge, so 5 coins give 0.2.
		Assert.Equal(0.04f * game.coins, bonus.bonusPowerCharge, 3);
		Assert.True(Played("coinsound"));
		Assert.Contains(Camera.main.transform.Cast<Transform>(), t => t.GetComponent<CoinBehaviour>() != null);
	}

	[Fact]
	public void AFullChargeGivesTheBonusAndDrawsTheNext(){
		Race();
		// A full charge with bonus index 1 set makes the next frame award that bonus, and the test
		// expects the stored "nu" count to become 1.
		bonus.currentBonus = 1;
		bonus.bonusPowerCharge = 1;
		Run("wait 0.1");
		Assert.Equal(1, PlayerPrefs.GetInt("nu"));
		Assert.Equal(0, bonus.bonusPowerCharge);
		// The icon shown is the one for the newly drawn currentBonus, which the array indexes from
		// 0 to 2.
		Assert.True(Shown(new[] { "lifeicon", "nukeicon", "nitroicon" }[bonus.currentBonus]));
	}

	[Fact]
	public void ANukeBlowsUpTheTrafficAheadAndHoldsNewTraffic(){
		Menu();
		PlayerPrefs.SetInt("nu", 1);
		Go();
		Run("wait 8");
		Assert.NotEmpty(MobBehaviour.activeMobs);
		// The first tap uses the only nuke, so the tap 7 seconds later finds none left.
		Assert.Contains("nukes 0", Run("tap nuke", "wait 7", "tap nuke"));
		Assert.Equal(0, PlayerPrefs.GetInt("nu"));
		Assert.Empty(MobBehaviour.activeMobs);
	}

	[Fact]
	public void ANitroStartsTheTurbo(){
		Menu();
		PlayerPrefs.SetInt("ni", 1);
		Go();
		Assert.Contains("nitros 0", Run("tap nitro"));
		Assert.True(game.playerCarBehaviour.speedMultipler > 1);
	}

	[Fact]
	public void EscapePausesTheRace(){
		Race();
		Assert.Contains("panels: pause |", Run("key Escape"));
		float z = player.position.z;
		int score = game.score;
		Run("wait 1");
		Assert.Equal(z, player.position.z);
		Assert.Equal(score, game.score);
	}

	[Fact]
	public void GameOverSavesTheRaceAndLoadsTheMenu(){
		Race();
		Run("wait 1");
		game.DamagePlayer(1, true);
		Run("wait 0.1");
		// After death the game runs at 0.02 of normal speed until the menu loads.
		Assert.Equal(0.02f, Time.timeScale);
		Assert.True(Played("deathsound"));
		int score = game.score;
		Assert.StartsWith("main menu", Run("wait 3"));
		Assert.Equal(score, PlayerPrefs.GetInt("lsc"));
		Assert.Equal(score, PlayerPrefs.GetInt("hsc"));
		Assert.True(score > 0);
	}

	[Fact]
	public void ALifeRevivesInTheCountdown(){
		Menu();
		PlayerPrefs.SetInt("li", 1);
		Go();
		// The revive button exists only in the countdown after death, so tapping it sooner finds
		// no object.
		Assert.StartsWith("no object", Run("tap revive"));
		game.DamagePlayer(1, true);
		Assert.Contains("count=3", Run("wait 1"));
		// A revive restores the car's 0.40 hit points and uses up the one stored life.
		Assert.Contains("hp 0.40", Run("tap revive"));
		Assert.Equal(0, PlayerPrefs.GetInt("li"));
		Assert.Contains("game | panels: hud |", Run("wait 5"));
	}
}
