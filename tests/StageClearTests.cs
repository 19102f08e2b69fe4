using System.Net;
using System.Net.Http;
using System.Net.Sockets;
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
		Clear(2, 10);
		Assert.Equal(3, Game.rewardStar[1]);

		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("OverAllCoins", 100);
		Clear(1, 12);
		Assert.Null(Obj("DoubleCoinsButton"));
		Find<CoinManager>().coinCount = 7;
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
			for (int i = 0; i < ufos; i++)
			{
				ufo.SetActive(true);
				Do("wait 0.02", "call FlyingAlien(Clone) Death");
			}
			Do("wait 0.05", "touch StageEnd Player", "call GameManager StageDone");
			Assert.Equal(stars, PlayerPrefs.GetInt("StarRank4"));
		}
	}

	// A server on this machine that the proxy setting points at: it answers every request, or closes it unanswered.
	static int Serve(bool answer, int[] requests)
	{
		var listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		new Thread(() =>
		{
			while (true)
				using (var client = listener.AcceptTcpClient())
				{
					Interlocked.Increment(ref requests[0]);
					if (!answer) continue;
					var stream = client.GetStream();
					stream.Read(new byte[4096], 0, 4096);
					var reply = System.Text.Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 0\r\nConnection: close\r\n\r\n");
					stream.Write(reply, 0, reply.Length);
				}
		}) { IsBackground = true }.Start();
		return ((IPEndPoint)listener.LocalEndpoint).Port;
	}

	// Runs frames until the condition holds, for at most ten seconds of real time.
	static void Until(System.Func<bool> condition)
	{
		var end = System.DateTime.Now.AddSeconds(10);
		while (!condition() && System.DateTime.Now < end) Do("wait 0.02");
	}

	[Fact]
	public void TheInternetCheckRetriesUntilAnAnswerThenStartsTheAds()
	{
		var requests = new int[1];
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + Serve(false, requests));
		Load("StageSelect");
		Until(() => requests[0] >= 3);
		Assert.True(Time.fixedTime >= 4);
		Assert.False(Advertisement.isInitialized);

		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + Serve(true, requests));
		Until(() => Advertisement.isInitialized);
		Assert.True(Find<InternetChecking>().unityAdsInitialized);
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
