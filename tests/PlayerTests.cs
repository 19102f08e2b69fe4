/*
 * Drives the stage scenes with scripted waits, key presses, touches and method calls. It then
 * checks the player's jumping, shooting, coin pickup, powerups, damage, death menu, pausing and
 * high scores against scene objects and PlayerPrefs. Several tests set PlayerPrefs before Load so
 * the new scene starts with those values. Some tests also set generator thresholds before making
 * checks that depend on what gets spawned. The Player, Lift and Powerup helpers look objects up on
 * every use, so they follow whichever scene was loaded last.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class PlayerTests : GameTest
{
	/// <summary>
	/// Looked up on every read rather than cached, so it follows the player of the scene most
	/// recently loaded.
	/// </summary>
	static PlayerController Player { get { return Find<PlayerController>(); } }
	/// <summary>
	/// The jump test reads 15 here while a jump is pushing upward, and 0 once it has been cut or
	/// refused.
	/// </summary>
	static float Rise { get { return Player.rgbd2D.velocity.y; } }

	// Moves the player as the physics would, and lets gravity take its upward speed.
	static void Lift(float y)
	{
		Player.transform.position = new Vector3(0, y);
		// Vertical speed is zeroed while run speed is kept, so a later reading of 15 proves the
		// jump code set it again in between.
		Player.rgbd2D.velocity = new Vector2(Player.moveSpeed, 0);
	}

	[Fact]
	public void TheJumpHoldsForJumpTimeAndDoublesOnceInTheAir()
	{
		Load("Stage1");
		// Space is held 0.05 s in, and the rise is already 15.
		Do("wait 0.1", "down Space", "wait 0.05");
		Assert.Equal(15f, Rise);
		// After zeroing at height 4, another 0.1 s of holding (0.15 s since the press) restores
		// 15, so the jump is still within its hold time.
		Lift(4);
		Do("wait 0.1");
		Assert.Equal(15f, Rise);
		Do("wait 0.2");
		Lift(6);
		// With the speed zeroed at height 6 and Space let go, nothing sets it again.
		Do("wait 0.05", "up Space", "wait 0.05");
		Assert.Equal(0f, Rise);
		// Return starts the one jump allowed in the air, back to 15; a further Space press at
		// height 8 gets 0 because that air jump is spent.
		Do("down Return", "wait 0.05", "up Return", "wait 0.05");
		Assert.Equal(15f, Rise);
		Lift(8);
		Do("down Space", "wait 0.05", "up Space");
		Assert.Equal(0f, Rise);

		Lift(1);
		// The on-screen jump button gives the same 15 as the keys.
		Do("wait 0.05", "call AndroidButtons JumpButtonDown");
		Assert.Equal(15f, Rise);
		Lift(1);
		// With controls off, the same button calls leave the zeroed speed at 0.
		Player.controls = false;
		Do("call AndroidButtons JumpButtonDown", "call AndroidButtons JumpButtonStay");
		Assert.Equal(0f, Rise);
	}

	[Fact]
	public void TheShootButtonFiresTheCurrentBomb()
	{
		PlayerPrefs.SetInt("DefaultAtk", 2);
		PlayerPrefs.SetInt("DmgAtk", 5);
		Load("Stage1");
		var generator = Find<PlatformGenerator>();
		generator.randomMonsterThreshold = generator.randomSpikeThreshold = 100;
		// Two Shoot calls 0.05 s apart leave only one bomb in the scene, and it starts at the
		// FirePoint's x.
		Do("wait 0.1", "call AndroidButtons Shoot", "wait 0.05", "call AndroidButtons Shoot", "wait 0.05");
		Assert.Equal(1, Count("Bomb(Clone)"));
		Assert.Equal(Pos("FirePoint").x, Pos("Bomb(Clone)").x);
		var monster = Find<MonstersGlobal>();
		// The hit takes the monster's health to 1 and the score to 50, swaps the bomb for an
		// explosion, and the explosion is gone 0.4 s later.
		Do("touch Bomb(Clone) Monster(Clone)", "wait 0.05");
		Assert.Equal(1, monster.curHealth);
		Assert.Equal(50f, Find<ScoreManager>().scoreCount);
		Assert.Equal(0, Count("Bomb(Clone)"));
		Assert.Equal(1, Count("Explosion(Clone)"));
		Do("wait 0.4");
		Assert.Equal(0, Count("Explosion(Clone)"));

		PlayerPrefs.SetInt("IceAtk", 3);
		// Wave 1 fires DmgBomb with the DmgAtk damage of 5, and wave 2 fires IceBomb with the
		// IceAtk damage of 3; the shoot button shows ShootIcon1 or ShootIcon2 to match.
		foreach (var (wave, bomb, damage) in new[] { (1, "DmgBomb", 5), (2, "IceBomb", 3) })
		{
			PlayerPrefs.SetInt("TheWave", wave);
			Find<PowerupManager>().crateSelector = wave;
			Do("wait 0.5", "call AndroidButtons Shoot", "wait 0.05");
			Assert.Equal(damage, Obj(bomb + "(Clone)").GetComponent<ShootController>().monsterDmg);
			Assert.Equal("ShootIcon" + wave, Sprite("ShootButton"));
		}
		int spikes = Count("Spike(Clone)");
		// An IceBomb on a spike removes one spike and adds 30, taking the score from 50 to 80.
		Do("touch IceBomb(Clone) Spike(Clone)", "wait 0.05");
		Assert.Equal(spikes - 1, Count("Spike(Clone)"));
		Assert.Equal(80f, Find<ScoreManager>().scoreCount);
		Assert.Equal(0, Count("IceBomb(Clone)"));
	}

	[Fact]
	public void CoinsAddUpAndCountForStageTwo()
	{
		// Stage 2 makes coins count toward coinGet as well; the Stage1 run at the end shows
		// coinGet staying 0.
		PlayerPrefs.SetInt("StageNumber", 2);
		PlayerPrefs.SetFloat("ShieldDur", 10);
		Load("Stage2");
		Find<PlatformGenerator>().coinThreshold = 100;
		Do("wait 0.1");
		var coin = Obj("Coin");
		// The player takes the first coin, and a touch from the shield also counts, bringing both
		// counters to 2.
		Do("touch Player Coin", "wait 0.05");
		Assert.False(coin.activeSelf);
		Assert.True(Obj("CoinSound").GetComponent<AudioSource>().isPlaying);
		Find<PowerupManager>().ActivateShieldPowerup(true, 0);
		Do("wait 0.05", "touch Shield Coin", "wait 0.05");
		Assert.Equal(2, Find<CoinManager>().coinCount);
		Assert.Equal(2, Find<GameManager>().coinGet);
		// Turning the parent off and on brings the taken coin back.
		coin.transform.parent.gameObject.SetActive(false);
		coin.transform.parent.gameObject.SetActive(true);
		Assert.True(coin.activeSelf);
		// A count of 1234 is shown as 1,234 with a group separator.
		Find<CoinManager>().coinCount = 1234;
		Do("wait 0.05");
		Assert.Equal("1,234", Text("CoinText"));

		PlayerPrefs.SetInt("StageNumber", 1);
		Load("Stage1");
		Find<PlatformGenerator>().coinThreshold = 100;
		Do("wait 0.1", "touch Player Coin");
		Assert.Equal(1, Find<CoinManager>().coinCount);
		Assert.Equal(0, Find<GameManager>().coinGet);
	}

	// Takes a powerup from its pool, as the generator does, and sets what it gives.
	static void Powerup(bool crates, bool shield, bool oneUp)
	{
		var powerup = Find<PlatformGenerator>().powerupPool.GetPooledObject();
		powerup.SetActive(true);
		var gives = powerup.GetComponent<Powerups>();
		gives.crates = crates;
		gives.shield = shield;
		gives.oneUp = oneUp;
		Do("wait 0.05", "touch Player Powerup(Clone)", "wait 0.05");
	}

	[Fact]
	public void PowerupsGiveBombsShieldAndHealth()
	{
		PlayerPrefs.SetFloat("DmgDur", 3);
		PlayerPrefs.SetFloat("IceDur", 4);
		PlayerPrefs.SetFloat("ShieldDur", 7);
		Load("Stage1");
		var generator = Find<PlatformGenerator>();
		generator.randomMonsterThreshold = generator.randomSpikeThreshold = 100;
		generator.powerupThreshold = 0;
		Do("wait 0.1");
		Powerup(true, false, false);
		// Crates pick wave 1 or 2, so the expected duration follows whichever came up: 3 from
		// DmgDur or 4 from IceDur.
		int wave = Find<PowerupManager>().crateSelector;
		Assert.InRange(wave, 1, 2);
		Assert.Equal(wave, PlayerPrefs.GetInt("TheWave"));
		Assert.Equal("PowerupIcon" + wave, Sprite("PowerupIcon"));
		Do("wait 1");
		float duration = wave == 1 ? 3 : 4;
		// 1.05 s after the pickup the bar should be near (d - 1.05) / d, for example 1.95 / 3 =
		// 0.65 for wave 1, compared to one decimal place; the further d - 0.9 s passes the end,
		// resetting TheWave to 0.
		Assert.Equal((duration - 1.05f) / duration, Obj("DurationBar").GetComponent<UnityEngine.UI.Image>().fillAmount, 1);
		Do("wait " + (duration - 0.9f));
		Assert.Equal(0, PlayerPrefs.GetInt("TheWave"));
		Assert.Equal("PowerupIcon0", Sprite("PowerupIcon"));

		Powerup(false, true, false);
		Assert.NotNull(Obj("Shield"));
		Assert.False(Obj("Shield").GetComponent<Animation>().IsPlaying("ShieldFade"));
		// While shielded, the spike trap and the monster leave health at 5 and the score reaches
		// 80; ShieldFade plays by about 2.25 s and the shield is gone by about 7.25 s, just past
		// ShieldDur of 7.
		Do("touch Player SpikeTrap", "touch Player Monster(Clone)", "wait 2.2");
		Assert.Equal(5, Player.curHealth);
		Assert.Equal(80f, Find<ScoreManager>().scoreCount);
		Assert.True(Obj("Shield").GetComponent<Animation>().IsPlaying("ShieldFade"));
		Do("wait 5");
		Assert.Null(Obj("Shield"));

		// From 4 hearts, two 1-ups stop at 5, so health is capped there.
		Player.curHealth = 4;
		Powerup(false, false, true);
		Powerup(false, false, true);
		Assert.Equal(5, Player.curHealth);
		Assert.True(Obj("HealSound").GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void DamageCostsHeartsUntilThePlayerDies()
	{
		Load("Stage1");
		var generator = Find<PlatformGenerator>();
		generator.randomMonsterThreshold = generator.randomSpikeThreshold = 100;
		// Each hit costs one heart: the spike takes 5 to Hearts4, then a monster, its shot and the
		// boss shot take it to Hearts1, and one more spike kills the player.
		Do("wait 0.6", "touch Player SpikeTrap", "wait 0.05");
		Assert.Equal("Hearts4", Sprite("Hearts"));
		Assert.True(Obj("DamageIndicator").GetComponent<Animation>().IsPlaying("DmgInd"));
		Do("touch Player Monster(Clone)", "touch Player MonsterShot(Clone)", "call Boss Attack", "wait 0.05", "touch Player BossShot(Clone)", "wait 0.05");
		Assert.Equal("Hearts1", Sprite("Hearts"));
		Do("touch Player SpikeTrap", "wait 0.05");
		Assert.Null(Obj("Player"));
		Assert.NotNull(Obj("DeathMenu"));
		Assert.False(Find<StageTimer>().countDown);
		Assert.False(Find<PauseMenu>().canPause);

		Load("Stage1");
		// The Killbox kills at once, whatever the health.
		Do("wait 0.1", "touch Player Killbox", "wait 0.05");
		Assert.Null(Obj("Player"));
		Assert.NotNull(Obj("DeathMenu"));
	}

	[Fact]
	public void TheDeathMenuRestartsLeavesOrRevivesWithAnAd()
	{
		Load("Stage1");
		Do("wait 0.1");
		var game = Find<GameManager>();
		Find<ScoreManager>().scoreCount = 100;
		Do("touch Player Killbox", "wait 0.05");
		// With ads not initialised, no revive is offered.
		Assert.Null(Obj("ReviveButton"));
		Do("call DeathMenu Restart", "wait 0.05");
		Assert.Equal("Stage1", Engine.sceneName);
		Assert.NotSame(game, Find<GameManager>());
		Assert.Equal(0f, Find<ScoreManager>().scoreCount);
		Do("touch Player Killbox", "wait 0.05", "call DeathMenu BackToMainMenu", "wait 0.05");
		Assert.Equal("StageSelect", Engine.sceneName);

		PlayerPrefs.SetFloat("ShieldDur", 10);
		Load("Stage1");
		Advertisement.Initialize("game", true);
		Do("wait 0.1", "touch Player Killbox", "wait 0.05");
		Assert.NotNull(Obj("ReviveButton"));
		// Reviving closes the menu; the player is still absent at 0.9 s, is back by about 1.1 s
		// with 5 health and a shield, and a second death offers no revive.
		Do("call DeathMenu ReviveGame", "wait 0.9");
		Assert.Null(Obj("DeathMenu"));
		Assert.Null(Obj("Player"));
		Do("wait 0.2");
		Assert.Equal(5, Player.curHealth);
		Assert.NotNull(Obj("Shield"));
		Do("touch Player Killbox", "wait 0.05");
		Assert.Null(Obj("ReviveButton"));
	}

	[Fact]
	public void EscapePausesAndResumes()
	{
		Load("Stage1");
		Do("wait 0.1", "down Escape", "wait 0.05", "up Escape");
		// The cloud position is taken once paused, to show it stays fixed while paused and moves
		// on after resuming.
		var clouds = Pos("Clouds");
		Do("wait 0.1");
		Assert.Equal(0f, Time.timeScale);
		Assert.NotNull(Obj("PauseScreen"));
		Assert.False(Obj("MainCamera").GetComponent<AudioSource>().isPlaying);
		Assert.Equal(clouds, Pos("Clouds"));
		Do("down Escape", "wait 0.05", "up Escape", "wait 0.05");
		Assert.Equal(1f, Time.timeScale);
		Assert.Null(Obj("PauseScreen"));
		Assert.True(Obj("MainCamera").GetComponent<AudioSource>().isPlaying);
		Assert.True(Pos("Clouds").x > clouds.x);
		// Escape pauses again and the Resume call undoes it.
		Do("down Escape", "wait 0.05", "up Escape", "call MainCamera Resume", "wait 0.05");
		Assert.Equal(1f, Time.timeScale);

		var score = Find<ScoreManager>();
		score.scoreCount = 100;
		// BTM loads StageSelect and zeroes the old ScoreManager's score.
		Do("call MainCamera BTM", "wait 0.05");
		Assert.Equal("StageSelect", Engine.sceneName);
		Assert.Equal(0f, score.scoreCount);
		Load("Stage1");
		Do("wait 0.05", "call MainCamera Quit");
		Assert.True(Engine.quitRequested);
	}

	[Fact]
	public void TheStagesHighScoreIsKept()
	{
		PlayerPrefs.SetInt("StageNumber", 1);
		Load("Stage1");
		Do("wait 0.05");
		// 50 + 30 = 80 becomes both the score and the high score saved under HighScoreS1; a later
		// 20 leaves 80 kept, and Stage3 saves under its own key.
		Find<ScoreManager>().AddScore(50);
		Find<ScoreManager>().AddScore(30);
		Do("wait 0.05");
		Assert.Equal(new[] { "80", "80" }, new[] { Text("ScoreText"), Text("HiScoreText") });
		Assert.Equal(80f, PlayerPrefs.GetFloat("HighScoreS1"));
		Load("Stage1");
		Do("wait 0.05");
		Find<ScoreManager>().AddScore(20);
		Do("wait 0.05");
		Assert.Equal(new[] { "20", "80" }, new[] { Text("ScoreText"), Text("HiScoreText") });
		Assert.Equal(80f, PlayerPrefs.GetFloat("HighScoreS1"));
		PlayerPrefs.SetInt("StageNumber", 3);
		Load("Stage3");
		Do("wait 0.05");
		Find<ScoreManager>().AddScore(10);
		Do("wait 0.05");
		Assert.Equal(10f, PlayerPrefs.GetFloat("HighScoreS3"));
	}
}
