/*
 * Drives the stage scenes and checks platform generation, the stage timer and the boss's arrival,
 * each of the three bosses' attacks, monster kills and attacks, and the camera. Each test calls
 * Load, then changes public fields of components it finds (thresholds, timers, health, prefs) to
 * force a case. It advances game time with wait commands and asserts on positions, on counts of
 * "(Clone)" objects and on component state. The helpers AllThresholds, BossArrives and Spawn look
 * up components of the loaded scene, so they must run after Load.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	/// <summary>
	/// Looked up again on each use, so after a Load it gives the new scene's generator; with no
	/// generator in the scene it is null and AllThresholds would throw.
	/// </summary>
	static PlatformGenerator Generator { get { return Find<PlatformGenerator>(); } }

	/// <summary>
	/// The first test passes 100 here and then expects one spike, monster, coin group, powerup and
	/// flying alien for each placed platform; 0 is used when a test wants to spawn monsters itself.
	/// </summary>
	static void AllThresholds(float value)
	{
		var g = Generator;
		g.randomSpikeThreshold = g.randomMonsterThreshold = g.flyingAlienThreshold = g.rollerThreshold = g.walkerThreshold = g.powerupThreshold = g.coinThreshold = value;
	}

	[Fact]
	public void PlatformsAreGeneratedWithinTheirGapsAndHeights()
	{
		Load("Stage1");
		AllThresholds(100);
		Do("wait 0.5");
		// Platforms are picked out by name and sorted left to right, so each one's gap is measured
		// from its left neighbour.
		var placed = Object.FindObjectsOfType<BoxCollider2D>().Where(b => b.name.StartsWith("Platform")).OrderBy(b => b.transform.position.x).ToList();
		// edge is the right edge of the platform before, starting at 10, and before keeps the edge
		// one platform earlier. For example, a platform with its left side at 13 and width 4 moves
		// edge to 17, so the next left side must lie between 19 and 22.
		float edge = 10, before = 0;
		foreach (var p in placed)
		{
			float left = p.transform.position.x - p.size.x / 2;
			Assert.InRange(left - edge, 2f, 5f);
			Assert.InRange(p.transform.position.y, 0f, 4f);
			before = edge;
			edge = left + p.size.x;
		}
		// After the loop the generation point must lie between the last two right edges, that is,
		// over the gap before the last platform or over that platform.
		Assert.InRange(Pos("GenerationPoint").x, before, edge);
		foreach (var name in new[] { "Spike", "Monster", "Coins", "Powerup", "FlyingAlien" })
			Assert.Equal(placed.Count, Count(name + "(Clone)"));
		Assert.NotNull(Obj("RollerWarning"));
		Do("wait 2");
		Assert.Null(Obj("RollerWarning"));

		// The first platform is read before the thresholds drop to 0. After the player jumps to x
		// = 100, that same object must be active again more than 50 units further right.
		var first = placed[0].gameObject;
		float x = first.transform.position.x;
		AllThresholds(0);
		Do("place Player 100 1", "wait 0.5");
		Assert.True(first.activeSelf && first.transform.position.x > x + 50);
	}

	static BossController Boss { get { return Find<BossController>(); } }
	static BossAttack BossAttack { get { return Find<BossAttack>(); } }

	// Lets the stage timer run out and runs frames until the boss has come to its place and attacks.
	static void BossArrives()
	{
		// 0.1 s left lets the timer run out at once; the loop then gives the boss at most 300
		// frames of 0.01 s, so 3 s of game time.
		Find<StageTimer>().timer = 0.1f;
		for (int frame = 0; frame < 300 && !BossAttack.startAttack; frame++) Do("wait 0.01");
		Assert.True(BossAttack.startAttack);
	}

	[Fact]
	public void TheStageTimerClearsTheLevelThenCallsTheBoss()
	{
		Load("Stage1");
		var timer = Find<StageTimer>();
		// Starting from 11, 1.1 s later the five hostile thresholds must read zero while the coin
		// threshold does not.
		timer.timer = 11;
		Do("wait 1.1");
		var g = Generator;
		Assert.Equal(new float[5], new[] { g.randomMonsterThreshold, g.flyingAlienThreshold, g.rollerThreshold, g.walkerThreshold, g.randomSpikeThreshold });
		Assert.NotEqual(0f, g.coinThreshold);
		Assert.Null(Obj("BossWarning"));
		Do("wait 5");
		Assert.NotNull(Obj("BossWarning"));
		Assert.True(Obj("WarningLight").GetComponent<Animation>().IsPlaying("Warning_Light"));
		float start = Pos("Boss").x;
		Do("wait 5.1");
		Assert.Null(Obj("BossWarning"));
		Assert.False(Obj("WarningLight").GetComponent<Animation>().IsPlaying("Warning_Light"));
		// After 11.1 s the boss must sit at least 0.1 short of both its starting x and BossPos, so
		// it is still on its way.
		Assert.InRange(Pos("Boss").x, Pos("BossPos").x + 0.1f, start - 0.1f);
		Assert.False(BossAttack.startAttack);
		Do("wait 3");
		Assert.Equal(Pos("BossPos"), Pos("Boss"));
		Assert.True(BossAttack.startAttack);
		Assert.Null(Obj("StageTimer"));
		Assert.True(Find<MovingPlatform>().startMoving);
		Assert.Null(Obj("BossFix"));

		// Stage 2 differs: BossFix exists, the boss body is not kinematic and the platform does
		// not start moving.
		Load("Stage2");
		BossArrives();
		Assert.NotNull(Obj("BossFix"));
		Assert.False(Obj("Boss").GetComponent<Rigidbody2D>().isKinematic);
		Assert.False(Find<MovingPlatform>().startMoving);
	}

	[Fact]
	public void BossOneFiresBurstsThatWaitOnTheLaunchPoint()
	{
		// With DefaultAtk at 4, one bomb hit must leave the boss at 20 health, and later a boss
		// set to 4 health dies from a single hit.
		PlayerPrefs.SetInt("DefaultAtk", 4);
		Load("Stage1");
		Do("wait 0.1", "call AndroidButtons Shoot", "wait 0.05", "touch Bomb(Clone) Boss");
		Assert.Equal(20, Boss.curHealth);
		// Instantiate copies public fields, so every BossShot(Clone) made from this object gets
		// the 100 s timer and none disappears while the test counts.
		BossAttack.enemyShoot.GetComponent<BossShootControl>().destroyTimer = 100;
		BossArrives();
		Do("wait 2.1");
		// Within 2.1 s a burst of 3 or 4 shots appears, none is added over the next 2.8 s, and
		// more appear within the 0.9 s after that.
		int burst = Count("BossShot(Clone)");
		Assert.InRange(burst, 3, 4);
		Do("wait 2.8");
		Assert.Equal(burst, Count("BossShot(Clone)"));
		Do("wait 0.9");
		Assert.True(Count("BossShot(Clone)") > burst);

		var shot = Obj("BossShot(Clone)");
		// Until its Attack call a shot hangs under LaunchPoint with no x speed; the call detaches
		// it and sends it left at 12 units per second.
		Assert.Same(Obj("LaunchPoint").transform, shot.transform.parent);
		Assert.Equal(0f, shot.GetComponent<Rigidbody2D>().velocity.x);
		Do("call BossShot(Clone) Attack", "wait 0.05");
		Assert.Null(shot.transform.parent);
		Assert.Equal(-12f, shot.GetComponent<Rigidbody2D>().velocity.x);

		Boss.curHealth = 4;
		Do("call AndroidButtons Shoot", "wait 0.05", "touch Bomb(Clone) Boss", "wait 0.05");
		Assert.Null(Obj("Boss"));
		Assert.False(Find<CameraControl>().followPlayer);
		Assert.False(Find<PlayerController>().controls);
	}

	[Fact]
	public void BossTwoRollsSpinsAndDrivesUntilBossFixLiftsIt()
	{
		PlayerPrefs.SetFloat("ShieldDur", 30);
		Load("Stage2");
		BossArrives();
		Do("wait 0.3");
		var body = Obj("Boss").GetComponent<Rigidbody2D>();
		Assert.Equal(Pos("SpinPoint"), Pos("Boss"));
		Assert.Equal(2500f, body.angularVelocity);
		Do("wait 0.5");
		Assert.Equal(-12f, body.velocity.x);

		// ShieldDur 30, set before the load, keeps the shield up through the test; two shield
		// touches bring the boss to 15 health.
		Find<PowerupManager>().ActivateShieldPowerup(true, 0);
		Do("wait 0.05", "touch Shield Boss", "touch Shield Boss");
		Assert.Equal(15, Boss.curHealth);

		// Touching BossFix stops the spin and the drive, then lifts the boss within 0.9 s. After
		// 0.5 s more it turns into a solid, non-rotating body.
		Do("touch BossFix Boss", "wait 0.05");
		Assert.Equal(0f, body.angularVelocity);
		Assert.Equal(0f, body.velocity.x);
		float y = Pos("Boss").y;
		Do("wait 0.9");
		Assert.True(Pos("Boss").y > y);
		Do("wait 0.5");
		Assert.False(body.isKinematic);
		Assert.Equal(RigidbodyConstraints2D.FreezeRotation, body.constraints);
		Assert.False(Obj("Boss").GetComponent<PolygonCollider2D>().isTrigger);

		Boss.curHealth = 0;
		Do("wait 0.05");
		Assert.Null(Obj("Boss"));
		Assert.Null(Obj("BossFix"));
		Assert.Null(Obj("BossGround"));
	}

	[Fact]
	public void BossThreeAttacksThroughItsAnimation()
	{
		Load("Stage3");
		BossArrives();
		Do("wait 0.5");
		var animator = Obj("Boss").GetComponent<Animator>();
		Assert.True(animator.GetBool("Attack"));
		Do("call Boss Attack", "wait 0.05");
		Assert.Equal(1, Count("BossShot(Clone)"));
		Do("wait 2");
		Assert.False(animator.GetBool("Attack"));
	}

	// Takes a monster from a pool, as the generator does, and lets it start.
	static MonstersGlobal Spawn(ObjectPooler pool)
	{
		// The monster comes from the pool the generator uses, and 0.05 s lets its start-up run
		// before the test reads it.
		var monster = pool.GetPooledObject();
		monster.SetActive(true);
		Do("wait 0.05");
		return monster.GetComponent<MonstersGlobal>();
	}

	[Fact]
	public void MonstersCountForTheirStagesMissionAndShoot()
	{
		// Each tuple gives a stage and the monsterKilled, flyKilled and ufoKilled counts expected
		// after killing one ground and one flying monster. On stage 1 both kills count as monsters
		// (2, 0, 0); on stage 3 only the flying one counts, in flyKilled.
		foreach (var (stage, monsters, flying, ufos) in new[] { (1, 2, 0, 0), (2, 0, 0, 0), (3, 0, 1, 0), (4, 0, 0, 1) })
		{
			PlayerPrefs.SetInt("StageNumber", stage);
			Load("Stage" + stage);
			AllThresholds(0);
			Do("wait 0.05");
			foreach (var monster in new[] { Spawn(Generator.monsterPool[0]), Spawn(Generator.flyingAlienPool) })
			{
				// Full max damage must deactivate the monster and reset its health to the maximum.
				monster.MonsterDmg(monster.maxHealth);
				Do("wait 0.05");
				Assert.False(monster.gameObject.activeSelf);
				Assert.Equal(monster.maxHealth, monster.curHealth);
			}
			var game = Find<GameManager>();
			Assert.Equal((monsters, flying, ufos), (game.monsterKilled, game.flyKilled, game.ufoKilled));
		}

		var saw = Spawn(Generator.monsterRollerPool).GetComponent<Rigidbody2D>();
		Assert.Equal((-8f, 400f), (saw.velocity.x, saw.angularVelocity));

		var shooter = Spawn(Generator.monsterPool[0]);
		// The long timer keeps every MonsterShot(Clone) alive: 3 shots by 1.6 s, none more in the
		// next 2.5 s, then a fourth within 1 s.
		shooter.GetComponentInChildren<MonstersGlobalAtk>().enemyShoot.GetComponent<MonstersShootControl>().destroyTimer = 100;
		Do("wait 1.6");
		Assert.Equal(3, Count("MonsterShot(Clone)"));
		Do("wait 2.5");
		Assert.Equal(3, Count("MonsterShot(Clone)"));
		Do("wait 1");
		Assert.Equal(4, Count("MonsterShot(Clone)"));
		Assert.Equal(new Vector2(-6, 0), Obj("MonsterShot(Clone)").GetComponent<Rigidbody2D>().velocity);
		// One shot's hit must leave the player at 4 health.
		Do("touch MonsterShot(Clone) Player", "wait 0.05");
		Assert.Equal(4, Find<PlayerController>().curHealth);

		var walker = Spawn(Generator.monsterWalkerPool);
		// Touching WalkerFix makes the walker float as a trigger, with gravity 0; leaving it gives
		// back gravity 1 and a solid collider.
		Do("touch WalkerFix Player");
		Assert.Equal((0f, true), (walker.GetComponent<Rigidbody2D>().gravityScale, walker.GetComponent<BoxCollider2D>().isTrigger));
		Do("leave WalkerFix Player");
		Assert.Equal((1f, false), (walker.GetComponent<Rigidbody2D>().gravityScale, walker.GetComponent<BoxCollider2D>().isTrigger));
	}

	[Fact]
	public void TheCameraLeadsThePlayerAndTheBackgroundScrolls()
	{
		Load("Stage1");
		Do("place Player 30 1", "wait 0.05");
		// With the player at x = 30 the camera sits at 35.3, 5.3 units ahead. The background's
		// texture offset is its x divided by 80, so x = 40 gives 0.5.
		Assert.Equal(35.3f, Pos("MainCamera").x, 3);
		Assert.Equal(Pos("Background").x / 20 / 4, Obj("Background").GetComponent<MeshRenderer>().material.mainTextureOffset.x, 4);
		// After StageComplete the camera stays at 35.3 although the player moves to 60, and the
		// player loses control.
		Do("call MainCamera StageComplete", "place Player 60 1", "wait 0.05");
		Assert.Equal(35.3f, Pos("MainCamera").x, 3);
		Assert.False(Find<PlayerController>().controls);
	}
}
