/*
 * Rule checks, run one at a time because the tests share one engine. RuleTests calls the GnatMisc
 * helpers directly. GameRuleTests starts a race and calls private MobManager members by
 * reflection, or calls GameManager and BonusManager directly.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RuleTests {

	[Fact]
	public void NextExcludingStaysInRangeAndSkipsTheExcluded(){
		GnatMisc.random = new System.Random(1);
		for (int i = 0; i < 200; i++){
			int one = GnatMisc.random.NextExcluding(4, i % 4);
			Assert.InRange(one, 0, 3);
			Assert.NotEqual(i % 4, one);
			// Builds two different lanes: when the second one would equal the first, the next lane
			// is used instead.
			List<int> lanes = new List<int> { i % 4, (i / 4) % 4 == i % 4 ? (i + 1) % 4 : (i / 4) % 4 };
			int many = GnatMisc.random.NextExcluding(4, lanes);
			Assert.InRange(many, 0, 3);
			Assert.DoesNotContain(many, lanes);
		}
	}

	[Fact]
	public void ModIsNeverNegative(){
		// A negative input wraps into the range 0 to 3, so -1 gives 3 and -8 gives 0.
		Assert.Equal(3, GnatMisc.mod(-1, 4));
		Assert.Equal(1, GnatMisc.mod(5, 4));
		Assert.Equal(0, GnatMisc.mod(-8, 4));
	}
}

public class GameRuleTests {

	[Fact]
	public void MobsAreChosenByWeight(){
		Play.Race();
		MobManager mobs = MobManager.instance;
		System.Reflection.MethodInfo choose = typeof(MobManager).GetMethod("GetRandomMob", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
		// Counts how many of 300 weighted draws pick the first mob.
		int first = Enumerable.Range(0, 300).Count(i => choose.Invoke(mobs, null) == mobs.mobs[0]);
		Assert.InRange(first, 50, 130);
		mobs.mobs[0].probabilityWeight = 0;
		// The private total is set along with the zeroed weight, so every draw must land on the
		// second mob.
		typeof(MobManager).GetField("totalWeight", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(mobs, 0.7f);
		Assert.All(Enumerable.Range(0, 100), i => Assert.Same(mobs.mobs[1], choose.Invoke(mobs, null)));
	}

	[Fact]
	public void DamageIsTakenAtMostOnceIn015Seconds(){
		Play.Race();
		Play.Run("wait 0.2");
		Play.game.DamagePlayer(0.1f, true);
		Play.game.DamagePlayer(0.1f, true);
		// The second hit within 0.15 seconds is ignored, so 0.4 falls only to 0.3. After a 0.2
		// second wait the next hit lands and leaves 0.2.
		Assert.Equal(0.3f, Play.game.playerHP, 3);
		Play.Run("wait 0.2");
		Play.game.DamagePlayer(0.1f, true);
		Assert.Equal(0.2f, Play.game.playerHP, 3);
	}

	[Fact]
	public void BonusesAreRefusedWithoutStockDuringTurboOrOutsideTheCountdown(){
		Play.Menu();
		PlayerPrefs.SetInt("li", 1);
		PlayerPrefs.SetInt("ni", 2);
		Play.Go();
		Play.bonus.UseNuke();
		Play.bonus.UseLife();
		Play.bonus.UseNitro();
		Play.bonus.UseNitro();
		// Refusals: a nuke with no stock stays at 0, and a life outside the countdown stays at 1.
		// The second nitro, used during the turbo started by the first, leaves 1 of the 2.
		Assert.Equal(new[] { 0, 1, 1 }, new[] { Play.bonus.nukesNumber, Play.bonus.livesNumber, Play.bonus.nitrosNumber });
		Assert.Equal(1, PlayerPrefs.GetInt("ni"));
	}
}
