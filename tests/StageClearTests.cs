/*
 * Plays stages to their end and checks the star ranks, StageDone's coin payout and unlock, the
 * double-coins offer, the internet check that starts ads, and the save deleter. Clear sets the
 * GameManager's mission counter directly: kills for stage 1, collected coins for other stages. It
 * then touches the stage end.
 */
using System.Threading;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class StageClearTests : GameTest
{
	static GameManager Game { get { return Find<GameManager>(); } }

	// Plays the stage with its mission counted, until the player reaches the end.
	static void Clear(int stage, int count)
	{
		PlayerPrefs.SetInt("StageNumber", stage);
		Load("Stage" + stage);
		Do("wait 0.05");
		if (stage == 1) Game.monsterKilled = count; else Game.coinGet = count;
		Do("wait 0.05", "touch StageEnd Player", "wait 0.05");
		Assert.NotNull(Obj("ClearedMenu"));
		Assert.Null(Obj("Player"));
	}

	[Fact]
	public void TheStageEndRanksTheStarsAndStageDoneSavesThem()
	{
		// Stage 1 stars step at 10, 20 and 30 kills, checked just below and at each step; the
		// prefs are wiped each time so no earlier rank carries over.
		foreach (var (kills, stars) in new[] { (9, 0), (10, 1), (19, 1), (20, 2), (30, 3) })
		{
			PlayerPrefs.DeleteAll();
			Clear(1, kills);
			Assert.Equal(stars, Game.rewardStar[0]);
		}
		foreach (var (coins, stars) in new[] { (24, 0), (25, 1), (50, 2), (100, 3) })
		{
			Clear(2, coins);
			Assert.Equal(stars, Game.rewardStar[1]);
		}
		// With no wipe, 10 coins still shows the 3 stars already earned.
		Clear(2, 10);
		Assert.Equal(3, Game.rewardStar[1]);

		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("OverAllCoins", 100);
		Clear(1, 12);
		Assert.Null(Obj("DoubleCoinsButton"));
		Find<CoinManager>().coinCount = 7;
		// Twelve kills save rank 1, the 7 coins raise 100 to 107, and stage 2 unlocks.
		Do("call GameManager StageDone", "wait 0.1");
		Assert.Equal((1, 107), (PlayerPrefs.GetInt("StarRank1"), PlayerPrefs.GetInt("OverAllCoins")));
		Assert.Equal("StageSelect", Engine.sceneName);
		Assert.Null(Obj("Stage2Lock"));

		Load("Stage1");
		Advertisement.Initialize("game", true);
		Do("wait 0.05", "touch StageEnd Player", "wait 0.05");
		Find<CoinManager>().coinCount = 7;
		Do("call ClearedMenu DoubleCoins");
		Assert.Equal(14, Find<CoinManager>().coinCount);
		Assert.Null(Obj("DoubleCoinsButton"));
	}

	[Fact]
	public void StageFourRanksItsUfoKills()
	{
		foreach (var (ufos, stars) in new[] { (10, 1), (25, 2), (50, 3) })
		{
			PlayerPrefs.DeleteAll();
			PlayerPrefs.SetInt("StageNumber", 4);
			Load("Stage4");
			Do("wait 0.05");
			var ufo = Find<PlatformGenerator>().flyingAlienPool.GetPooledObject();
			// One pooled alien is reactivated and killed on each pass, reaching the 10, 25 or 50
			// kills for 1, 2 or 3 stars.
			for (int i = 0; i < ufos; i++)
			{
				ufo.SetActive(true);
				Do("wait 0.02", "call FlyingAlien(Clone) Death");
			}
			Do("wait 0.05", "touch StageEnd Player", "call GameManager StageDone");
			Assert.Equal(stars, PlayerPrefs.GetInt("StarRank4"));
		}
	}

	// Runs frames about as fast as the game would, until the condition holds or ten seconds have gone.
	static void Until(System.Func<bool> condition)
	{
		var end = System.DateTime.Now.AddSeconds(10);
		while (!condition() && System.DateTime.Now < end)
		{
			Do("wait 0.02");
			Thread.Sleep(5);
		}
	}

	[Fact]
	public void TheInternetCheckRetriesUntilAnAnswerThenStartsTheAds()
	{
		Thread.Sleep(100);
		lock (Proxy.requests) Proxy.requests.Clear();
		Load("StageSelect");
		Until(() => Proxy.requests.Count >= 4);
		// While the proxy fails, the third and fourth requests must be 1.5 to 4 s apart.
		Assert.InRange(Proxy.requests[3] - Proxy.requests[2], 1.5f, 4f);
		Assert.False(Advertisement.isInitialized);

		Proxy.status = "200 OK";
		Until(() => Advertisement.isInitialized);
		// The failing status is set back for the tests that follow.
		Proxy.status = "502 Bad Gateway";
		Assert.True(Find<InternetChecking>().unityAdsInitialized);
		Assert.False(Advertisement.testMode);
	}

	[Fact]
	public void TheDeleterErasesTheSavedGame()
	{
		Load("StageSelect");
		Do("wait 0.05");
		Assert.True(PlayerPrefs.HasKey("OneTimeCounter"));
		new GameObject("Deleter").AddComponent<Deleter>();
		Do("wait 0.05");
		Assert.False(PlayerPrefs.HasKey("OneTimeCounter"));
		Assert.Contains("All PlayerPrefs are Deleted", output.ToString());
	}
}
