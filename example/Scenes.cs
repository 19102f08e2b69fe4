// The game's scenes, built in code from its scripts with the objects, names, tags and fields
// that the scripts look up or are handed. The art is left out: sprites are blank placeholders
// named after their role. The numbers are inspector settings.
using System;
using System.Linq;
using com.garlefen.androidnativeplugin;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// The layer that platforms are put on. PlayerController.whatIsGround gets 1 &lt;&lt; 8 = 256,
	/// a mask with only bit 8 set, so StartPlatform, BossGround, HolderPlatform and the pooled
	/// platforms are the only objects built here that fall in it.
	/// </summary>
	public const int GroundLayer = 8;

	/// <summary>Registers the scenes in build order: Splash, MainMenu, StageSelect, Stage1..Stage4.</summary>
	public static void Register()
	{
		// Registration order is the build index that LoadScene(int) uses: Splash is 0, MainMenu 1,
		// StageSelect 2, and Stage1 to Stage4 are 3 to 6, so Program's LoadScene(0) opens Splash.
		// A load by name matches these strings, and a name that is not registered gives index -1,
		// so no load happens.
		Engine.RegisterScene("Splash", Splash);
		Engine.RegisterScene("MainMenu", MainMenu);
		Engine.RegisterScene("StageSelect", StageSelect);
		for (int n = 1; n <= 4; n++)
		{
			// A copy for each pass. The loop's n is one variable shared by every pass, and the
			// lambdas run only at load time, when n is already 5. With the copy, Stage3's lambda
			// calls Stage(3).
			int stage = n;
			Engine.RegisterScene("Stage" + n, () => Stage(stage));
		}
	}

	static void Splash()
	{
		var splash = Obj("Splash").AddComponent<Splash>();
		splash.splashImage = Img("SplashImage", Spr("Logo"));
		splash.theMainMenu = "MainMenu";
	}

	static void MainMenu()
	{
		var menu = Obj("MainMenu").AddComponent<MainMenu>();
		menu.gameLevel = "StageSelect";
		// The gates start off screen at x -12 and 12, and their centre markers are at -2.5 and
		// 2.5. StageSelect builds the mirror image: its gates start at ±2.5 and its open markers
		// are at ±12.
		menu.Gates = new[] { Img("GateL", Spr("GateL"), -12).gameObject, Img("GateR", Spr("GateR"), 12).gameObject };
		menu.centerTransform = new[] { Obj("GateLCentre", -2.5f).transform, Obj("GateRCentre", 2.5f).transform };
		// A chained assignment, so both speeds become 20.
		menu.moveSpeedR = menu.moveSpeedL = 20;
	}

	static void StageSelect()
	{
		var manager = Obj("StageManager").AddComponent<StageManager>();
		// Panel starts inactive and is the parent of both windows. The windows, with their texts,
		// stars and boxes, therefore stay inactive in the hierarchy until Panel is switched on. In
		// Unity, GameObject.Find, which Runner uses, skips inactive objects.
		var panel = Obj("Panel", active: false);
		manager.thePanel = panel;
		manager.moveSpeed = 40;
		manager.theStage = Obj("StageWindow", 0, -20, panel);
		// The home markers sit where the windows start, at y -20 and 20. They are root objects,
		// not children of Panel.
		manager.theStagePos = Obj("StageWindowHome", 0, -20).transform;
		manager.theUpgrade = Obj("UpgradeWindow", 0, 20, panel);
		manager.theUpgradePos = Obj("UpgradeWindowHome", 0, 20).transform;
		var window = manager.theStage;
		manager.title = Txt("Title", window);
		manager.mission = Txt("Mission", window);
		manager.requirements = Txt("Requirements", window);
		manager.Objective = new[] { Txt("Objective1", window), Txt("Objective2", window), Txt("Objective3", window) };
		manager.starsUI = Img("Stars", null, 0, 0, window);
		// Four blank sprites, Stars0 to Stars3, for one Stars image that starts with no sprite.
		manager.starsInd = Sprs("Stars", 4);
		manager.theStagesUI = new[] { Obj("Stage2Lock"), Obj("Stage3Lock"), Obj("Stage4Lock") };
		// Creates boxes Box1 to Box4 at x 1 to 4, and only Box1 is active (i == 1). Each box gets
		// an Animation and half-transparent white (alpha 0.5) before the array is built.
		manager.theBoxInd = Enumerable.Range(1, 4).Select(i => Img("Box" + i, Spr("Box"), i, 0, null, i == 1)).Select(box =>
		{
			box.gameObject.AddComponent<Animation>();
			box.color = new Color(1, 1, 1, 0.5f);
			return box.gameObject;
		}).ToArray();
		manager.gateTimer = 0.5f;
		manager.Gates = new[] { Img("GateL", Spr("GateL"), -2.5f).gameObject, Img("GateR", Spr("GateR"), 2.5f).gameObject };
		manager.LPos = Obj("GateLOpen", -12).transform;
		manager.RPos = Obj("GateROpen", 12).transform;
		manager.moveSpeedR = manager.moveSpeedL = 20;

		var upgrades = Obj("UpgradeManager").AddComponent<UpgradeManager>();
		var shop = manager.theUpgrade;
		// One array of six sprites, Bar0 to Bar5. All four bar-indicator fields below hold this
		// same array, so an element written through one of them changes it for all four.
		var bars = Sprs("Bar", 6);
		// Txts keeps the order of the names. defaultBomb[0] is DefaultBombDmg, [1] is
		// DefaultBombAdd and [2] is DefaultBombPrice. The damage and ice arrays follow the same
		// pattern, and every one of these texts is a child of UpgradeWindow.
		upgrades.defaultBomb = Txts(shop, "DefaultBombDmg", "DefaultBombAdd", "DefaultBombPrice");
		upgrades.defBarUI = new[] { Img("DefaultBombBar", null, 0, 0, shop) };
		upgrades.dmgBomb = Txts(shop, "DmgBombDmg", "DmgBombDur", "DmgBombDmgPrice", "DmgBombDurPrice");
		upgrades.dmgDesBomb = Txts(shop, "DmgBombDmgAdd", "DmgBombDurAdd");
		upgrades.dmgBarUI = new[] { Img("DmgBombDmgBar", null, 0, 0, shop), Img("DmgBombDurBar", null, 0, 0, shop) };
		upgrades.iceBomb = Txts(shop, "IceBombDmg", "IceBombDur", "IceBombDmgPrice", "IceBombDurPrice");
		upgrades.iceDesBomb = Txts(shop, "IceBombDmgAdd", "IceBombDurAdd");
		upgrades.iceBarUI = new[] { Img("IceBombDmgBar", null, 0, 0, shop), Img("IceBombDurBar", null, 0, 0, shop) };
		upgrades.shield = Txts(shop, "ShieldDur", "ShieldAdd", "ShieldPrice");
		upgrades.shieldBarUI = new[] { Img("ShieldBar", null, 0, 0, shop) };
		upgrades.defBarInd = upgrades.dmgBarInd = upgrades.iceBarInd = upgrades.shieldBarInd = bars;
		// Two-entry counters, all zero, one entry for each of the two bars that the damage and ice
		// bombs have.
		upgrades.dmgDesAddCount = new int[2];
		upgrades.dmgPrice = new int[2];
		upgrades.dmgBarCount = new int[2];
		upgrades.iceDesAddCount = new int[2];
		upgrades.icePrice = new int[2];
		upgrades.iceBarCount = new int[2];
		upgrades.gameObject.AddComponent<UpgradeFix>();

		var coins = Obj("CoinManager").AddComponent<CoinManager>();
		// RunCoins is created inactive and holds CoinText, which in turn holds CoinText2, so both
		// texts start inactive in the hierarchy. TotalCoinText is an active root.
		coins.coinText = Txt("CoinText", Obj("RunCoins", active: false));
		coins.coinText2 = Txt("CoinText2", coins.coinText.gameObject);
		coins.totalText = Txt("TotalCoinText");
		Obj("InternetChecking").AddComponent<InternetChecking>();
	}

	static void Stage(int n)
	{
		// One Explosion prefab serves as the particle for the player's spikes, every bomb, the
		// boss shot and the monster shot.
		var explosion = Prefab("Explosion");
		explosion.AddComponent<DestroyExplode>();
		var spawn = Prefab("Spawn");
		foreach (var sound in new[] { "DamageSound", "HealSound", "CoinSound" }) Obj(sound).AddComponent<AudioSource>();

		// The camera, with the points and the boss's parts that keep their place on the screen.
		const float cx = 5.3f;
		// cx is the camera's x, 5.3. The points, background, killbox, boss parts and moving
		// platform below are children of the camera, placed from cx in world units. For example,
		// GenerationPoint is at 25.3, PlatformDestructionPoint at -14.7 and RollSpawnPoint at
		// 20.3.
		var cam = Obj("MainCamera", cx, 0);
		cam.AddComponent<CameraControl>();
		cam.AddComponent<AudioSource>().Play();
		var generationPoint = Obj("GenerationPoint", cx + 20, 0, cam);
		Obj("PlatformDestructionPoint", cx - 20, 0, cam);
		var rollSpawnPoint = Obj("RollSpawnPoint", cx + 15, 1, cam);
		var background = Obj("Background", cx, 0, cam);
		background.transform.localScale = new Vector3(20, 10, 1);
		background.AddComponent<MeshRenderer>();
		background.AddComponent<FollowUV>().parralax = 4;
		// Tagged "killbox" and given a default box collider, 8 units below the camera's centre.
		var killbox = Obj("Killbox", cx, -8, cam, "killbox");
		killbox.AddComponent<BoxCollider2D>();

		// The player.
		Obj("StartPlatform", 0, 0, null, "Untagged", true, GroundLayer).AddComponent<BoxCollider2D>().size = new Vector2(20, 1);
		// The player starts at (0, 1), one unit above StartPlatform, which is 20 wide and on the
		// ground layer.
		var player = Obj("Player", 0, 1, null, "Player");
		player.AddComponent<Rigidbody2D>();
		player.AddComponent<BoxCollider2D>();
		player.AddComponent<Animator>();
		var controller = player.AddComponent<PlayerController>();
		controller.moveSpeed = 10;
		controller.jumpForce = 15;
		controller.jumpTime = 0.25f;
		controller.maxHealth = 5;
		controller.groundCheck = Obj("GroundCheck", 0, 0.5f, player).transform;
		controller.groundCheckRadius = 0.2f;
		controller.whatIsGround = 1 << GroundLayer;
		// FirePoint is a child of the player. PlayerAttack receives the same Transform below, so
		// both scripts share one point.
		controller.firePoint = Obj("FirePoint", 1, 1, player).transform;
		controller.spikeParticle = explosion;
		var indicator = Img("DamageIndicator", Spr("DamageIndicator"));
		indicator.gameObject.AddComponent<Animation>();
		controller.dmgInd = indicator.gameObject;
		var attack = player.AddComponent<PlayerAttack>();
		attack.attackCool = 0.5f;
		attack.attackCd = 0.3f;
		attack.firePoint = controller.firePoint;
		// The order fixes each bomb's index: theWave[0] is Bomb with bombId 1, [1] is DmgBomb with
		// 2, and [2] is IceBomb with 3.
		attack.theWave = new[] { Bomb(1, "Bomb", explosion), Bomb(2, "DmgBomb", explosion), Bomb(3, "IceBomb", explosion) };
		// Shield is tagged, made a child of the player, and starts inactive. The same object goes
		// to PowerupManager as theShieldSprite.
		var shield = Obj("Shield", 0, 1, player, "Shield", false);
		shield.AddComponent<SpriteRenderer>();
		shield.AddComponent<Animation>();
		shield.AddComponent<BoxCollider2D>().isTrigger = true;
		shield.AddComponent<ShieldFix>();

		// The managers and menus.
		var death = Obj("DeathMenu", active: false);
		var deathMenu = death.AddComponent<DeathMenu>();
		deathMenu.mainMenuLevel = "StageSelect";
		// "Stage" + n equals the name registered for this stage (Stage2 when n = 2), so it names
		// the scene being built.
		deathMenu.theSameLevel = "Stage" + n;
		// The revive and double-coins buttons are children of menus built inactive, so they start
		// inactive in the hierarchy.
		deathMenu.reviveBtn = Obj("ReviveButton", 0, 0, death);
		var cleared = Obj("ClearedMenu", active: false);
		cleared.AddComponent<StageClearAds>().doubleBtn = Obj("DoubleCoinsButton", 0, 0, cleared);
		var managers = Obj("GameManager");
		// GameManager, ScoreManager, CoinManager and PowerupManager share one object. GameManager
		// and PlayerController are given references to each other.
		var game = managers.AddComponent<GameManager>();
		var score = managers.AddComponent<ScoreManager>();
		score.scoreText = Txt("ScoreText");
		score.scoreText2 = Txt("DeathScoreText", death);
		score.hiScoreText = Txt("HiScoreText");
		var coins = managers.AddComponent<CoinManager>();
		coins.coinText = Txt("CoinText");
		coins.coinText2 = Txt("ClearedCoinText", cleared);
		coins.totalText = Txt("TotalCoinText");
		managers.AddComponent<PowerupManager>().theShieldSprite = shield;
		game.thePlayer = controller;
		game.theDeathMenu = deathMenu;
		game.theCoinManager = coins;
		game.theClearedMenu = cleared;
		game.spawnPrefab = spawn.transform;
		game.spawnDelay = 1;
		game.rewardStar = new int[4];
		controller.theGameManager = game;
		// StageEnd sits at x 500 with a default box collider and is handed the same GameManager.
		var end = Obj("StageEnd", 500, 1);
		end.AddComponent<BoxCollider2D>();
		end.AddComponent<StageRewardManager>().theGameManager = game;

		var hud = Obj("HUD").AddComponent<HUD>();
		// Each sprite set is named prefix plus index and paired with one image: six hearts
		// (Hearts0 to Hearts5), three powerup icons and three duration bars.
		hud.heartSprites = Sprs("Hearts", 6);
		hud.heartUI = Img("Hearts");
		hud.pwrupIcons = Sprs("PowerupIcon", 3);
		hud.powerupUI = Img("PowerupIcon");
		hud.durBarInd = Sprs("DurationBar", 3);
		hud.durBarUI = Img("DurationBar");
		var buttons = Obj("AndroidButtons").AddComponent<AndroidButtons>();
		buttons.timer = 5;
		buttons.thePlayerAttack = attack;
		buttons.theAttackSprites = Sprs("ShootIcon", 3);
		// JumpButton gets a Jump sprite. ShootButton starts with none, and ShootIcon0 to
		// ShootIcon2 are handed to AndroidButtons separately.
		buttons.theButtons = new[] { Img("JumpButton", Spr("Jump")), Img("ShootButton") };

		// RollerWarning starts inactive and is shared: PauseMenu gets it as warningUI and
		// PlatformGenerator gets it as warning.
		var warning = Obj("RollerWarning", active: false);
		warning.AddComponent<AudioSource>();
		warning.AddComponent<WarningTimer>();
		var pause = cam.AddComponent<PauseMenu>();
		pause.PauseUI = Img("PauseScreen", Spr("Paused"), 0, 0, null, false).gameObject;
		pause.warningUI = warning;
		Obj("Clouds", 0, 5).AddComponent<ObjectMover>().moveSpeed = 1.2f;

		// The boss, its ground, BossFix and the moving platform.
		var bossGround = Obj("BossGround", cx + 10, -3, cam, "Untagged", true, GroundLayer);
		// BossGround is 30 wide and on the ground layer, at (15.3, -3). BossFix, an inactive
		// trigger at (1.3, 3), goes to both BossController and StageTimer.
		bossGround.AddComponent<BoxCollider2D>().size = new Vector2(30, 1);
		var bossFix = Obj("BossFix", cx - 4, 3, cam, "Untagged", false);
		bossFix.AddComponent<BoxCollider2D>().isTrigger = true;
		var fix = bossFix.AddComponent<BossFix>();
		fix.timer = 1;
		fix.moveSpeed = 4;
		// The boss starts at x 25.3, the same x as GenerationPoint. BossPos, at 12.3, is the place
		// handed to StageTimer along with bossMoveSpeed.
		var boss = Obj("Boss", cx + 20, 3, cam, "Boss");
		boss.AddComponent<Animation>();
		boss.AddComponent<Animator>();
		boss.AddComponent<Rigidbody2D>().isKinematic = true;
		boss.AddComponent<PolygonCollider2D>();
		var bossControl = boss.AddComponent<BossController>();
		bossControl.maxHealth = 20;
		bossControl.moveSpeed = -12;
		bossControl.theBossFix = bossFix;
		bossControl.theBossGrnd = bossGround;
		bossControl.spinPoint = Obj("SpinPoint", cx + 6, 6, cam).transform;
		var bossPos = Obj("BossPos", cx + 7, 3, cam).transform;
		var bossShot = Prefab("BossShot", "Monster/BossProjectiles");
		bossShot.AddComponent<Rigidbody2D>();
		bossShot.AddComponent<Animator>();
		bossShot.AddComponent<BoxCollider2D>().isTrigger = true;
		var shot = bossShot.AddComponent<BossShootControl>();
		shot.speed = -12;
		shot.playerDmg = 1;
		shot.fireParticle = explosion;
		shot.destroyTimer = 5;
		// BossAttack is a child of the boss at the boss's position. Its launch point is one unit
		// to the left, at x 24.3.
		var bossAttackObject = Obj("BossAttack", cx + 20, 3, boss);
		var bossAttack = bossAttackObject.AddComponent<BossAttack>();
		// Math.Min caps the id at 3: stages 1, 2 and 3 get ids 1, 2 and 3, and stage 4 reuses 3.
		bossAttack.bossID = Math.Min(n, 3);
		bossAttack.stopAttackTimer = 2;
		bossAttack.attackPerSecond = 0.5f;
		bossAttack.attackTimer = 3;
		bossAttack.launchPoint = Obj("LaunchPoint", cx + 19, 3, bossAttackObject).transform;
		bossAttack.enemyShoot = bossShot;
		// HolderPlatform is 4 wide, on the ground layer, and starts at HolderBottom (y -2).
		// HolderTop is at y 2, and both markers are children of the holder.
		var holder = Obj("MovingPlatform", cx, -2, cam, "Holder");
		var moving = holder.AddComponent<MovingPlatform>();
		moving.thePlatform = Obj("HolderPlatform", cx, -2, holder, "Untagged", true, GroundLayer);
		moving.thePlatform.AddComponent<BoxCollider2D>().size = new Vector2(4, 1);
		moving.moveSpeed = 2;
		moving.points = new[] { Obj("HolderTop", cx, 2, holder).transform, Obj("HolderBottom", cx, -2, holder).transform };
		var timer = Obj("StageTimer").AddComponent<StageTimer>();
		timer.timer = 60;
		timer.bossMoveSpeed = 5;
		timer.bossPos = bossPos;
		timer.warningBoss = Img("BossWarning", Spr("BossWarning"), 0, 0, null, false).gameObject;
		timer.theLight = Obj("WarningLight");
		timer.theLight.AddComponent<Animation>();
		timer.BossFix = bossFix;

		// The level: platforms and what comes on them, from pools.
		var monsterShot = Prefab("MonsterShot", "AlienAttack");
		monsterShot.AddComponent<Rigidbody2D>();
		monsterShot.AddComponent<BoxCollider2D>().isTrigger = true;
		var monsterShoot = monsterShot.AddComponent<MonstersShootControl>();
		monsterShoot.playerDmg = 1;
		monsterShoot.fireParticle = explosion;
		monsterShoot.destroyTimer = 4;
		var generator = Obj("PlatformGenerator", 10, 0).AddComponent<PlatformGenerator>();
		generator.warning = warning;
		generator.generationPoint = generationPoint.transform;
		generator.distanceBetweenMin = 2;
		generator.distanceBetweenMax = 5;
		generator.minMonHeight = 1;
		generator.maxMonHeight = 4;
		generator.maxHeightPoint = Obj("MaxHeightPoint", 0, 4).transform;
		generator.maxHeightChange = 3;
		// Pool names come from the prefab's name (Platform6Pool and Platform10Pool), each with
		// pooledAmount 4.
		generator.theObjectPools = new[] { Pool(Platform("Platform6", 6)), Pool(Platform("Platform10", 10)) };
		generator.randomSpikeThreshold = 25;
		// Spike is a trigger tagged KillSpikes. Its child SpikeTrap, tagged Trap, carries a second
		// trigger collider of its own.
		var spike = Pooled("Spike", "KillSpikes", true);
		Obj("SpikeTrap", 0, 0, spike, "Trap").AddComponent<BoxCollider2D>().isTrigger = true;
		generator.spikePool = Pool(spike);
		generator.randomMonsterThreshold = 30;
		// Read as Monster's arguments: enemyID 1, flyID 0, health 3, and attackID 1 shooting
		// toward (-6, 0) with the monster shot.
		generator.monsterPool = new[] { Pool(Monster("Monster", 1, 0, 3, 1, -6, 0, monsterShot)) };
		// flyID depends on the stage: n = 3 gives 1, n = 4 gives 2, and stages 1 and 2 give 0.
		// Because enemyID is 3, Monster also sets gravityScale to 0.
		generator.flyingAlienPool = Pool(Monster("FlyingAlien", 3, n == 3 ? 1 : n == 4 ? 2 : 0, 2, 2, -4, -4, monsterShot));
		generator.flyingAlienThreshold = 20;
		// With attackID 0, Monster returns before creating any attack object, so the null shot is
		// never stored.
		var roller = Monster("Roller", 2, 0, 5, 0, 0, 0, null);
		roller.GetComponent<MonstersGlobal>().moveSpeed = -8;
		roller.GetComponent<MonstersGlobal>().rotationSpeed = 400;
		generator.monsterRollerPool = Pool(roller);
		generator.rollerThreshold = 5;
		var walker = Monster("Walker", 0, 0, 3, 0, 0, 0, null);
		// Pooled made the walker's collider a trigger; this line makes it solid. The WalkerFix
		// child carries the trigger instead, and its MonsterFix gets the walker's Rigidbody2D and
		// that solid collider.
		walker.GetComponent<BoxCollider2D>().isTrigger = false;
		var walkerFix = Obj("WalkerFix", 0, 0, walker);
		walkerFix.AddComponent<BoxCollider2D>().isTrigger = true;
		var monsterFix = walkerFix.AddComponent<MonsterFix>();
		monsterFix.rbd2d = walker.GetComponent<Rigidbody2D>();
		monsterFix.theBoxCollider = walker.GetComponent<BoxCollider2D>();
		generator.monsterWalkerPool = Pool(walker);
		generator.walkerThreshold = 5;
		var powerup = Pooled("Powerup", "Powerup", true);
		powerup.AddComponent<SpriteRenderer>();
		var powerups = powerup.AddComponent<Powerups>();
		powerups.powerupSprites = new[] { Spr("Crate"), Spr("ShieldUp"), Spr("OneUp") };
		powerups.powerupLength = powerups.shieldLength = 10;
		generator.powerupHeight = 2;
		generator.powerupPool = Pool(powerup);
		generator.powerupThreshold = 10;
		// The coin group's own collider is solid. Its three children, all named Coin, sit at x -1,
		// 0 and 1, and each is a trigger worth one coin.
		var coinGroup = Pooled("Coins", "Untagged", false);
		var group = coinGroup.AddComponent<CoinFix>();
		group.theCoin = Enumerable.Range(0, 3).Select(i => Obj("Coin", i - 1, 0, coinGroup)).ToArray();
		foreach (var coin in group.theCoin)
		{
			coin.AddComponent<BoxCollider2D>().isTrigger = true;
			coin.AddComponent<CoinPickups>().coinToGive = 1;
		}
		generator.coinPool = new[] { Pool(coinGroup) };
		generator.coinHeight = 1.5f;
		generator.coinThreshold = 40;
		generator.warningTime = 2;
		generator.rollSpawnPoint = rollSpawnPoint.transform;
	}

	static GameObject Bomb(int id, string name, GameObject explosion)
	{
		// Each call makes a separate prefab; the three bombs differ only in name and bombId.
		var bomb = Prefab(name);
		bomb.AddComponent<Rigidbody2D>();
		bomb.AddComponent<BoxCollider2D>().isTrigger = true;
		var control = bomb.AddComponent<ShootController>();
		control.bombId = id;
		control.speed = 15;
		control.rotationSpeed = -500;
		control.destroyTimer = 2;
		control.fireParticle = explosion;
		return bomb;
	}

	static GameObject Platform(string name, float width)
	{
		// Platforms are solid. The layer set by Obj (0) is replaced here, and the collider becomes
		// width by 1.
		var platform = Pooled(name, "Untagged", false);
		platform.layer = GroundLayer;
		platform.GetComponent<BoxCollider2D>().size = new Vector2(width, 1);
		return platform;
	}

	// A monster: enemyID, flyID, health; attackID 0 has no attack, else a MonstersGlobalAtk shooting at shootX, shootY.
	static GameObject Monster(string name, int enemyID, int flyID, int health, int attackID, float shootX, float shootY, GameObject shot)
	{
		var monster = Pooled(name, "Monster", true);
		// Gravity is off only for enemyID 3.
		monster.AddComponent<Rigidbody2D>().gravityScale = enemyID == 3 ? 0 : 1;
		monster.AddComponent<Animator>();
		var global = monster.AddComponent<MonstersGlobal>();
		global.enemyID = enemyID;
		global.flyID = flyID;
		global.maxHealth = health;
		// For attackID 0, no child objects are made and the shot argument goes unused.
		if (attackID == 0) return monster;
		var attackObject = Obj(name + "Attack", 0, 0, monster);
		var attack = attackObject.AddComponent<MonstersGlobalAtk>();
		attack.enemyID = attackID;
		attack.shootX = shootX;
		attack.shootY = shootY;
		attack.stopAttackTimer = 1.5f;
		attack.attackPerSecond = 0.5f;
		attack.attackTimer = 3;
		// The launch point sits half a unit to the left of the attack object.
		attack.launchPoint = Obj(name + "LaunchPoint", -0.5f, 0, attackObject).transform;
		attack.enemyShoot = shot;
		return monster;
	}

	// A prefab for the pools: a collider and the PlatformDestroyer that deactivates it off screen.
	static GameObject Pooled(string name, string tag, bool trigger)
	{
		// Every pooled prefab gets a collider and a PlatformDestroyer, whatever kind of object it
		// is.
		var go = Prefab(name, tag);
		go.AddComponent<BoxCollider2D>().isTrigger = trigger;
		go.AddComponent<PlatformDestroyer>();
		return go;
	}

	static ObjectPooler Pool(GameObject pooled)
	{
		// The pool is a scene object named after its prefab plus "Pool" (Spike gives SpikePool).
		// Only the prefab it points to is marked as outside the scene.
		var pool = Obj(pooled.name + "Pool").AddComponent<ObjectPooler>();
		pool.pooledObject = pooled;
		pool.pooledAmount = 4;
		return pool;
	}

	static GameObject Prefab(string name, string tag = "Untagged")
	{
		// Built at the origin like any other object, then flagged by Engine.Prefab so it is
		// neither updated nor found.
		return Engine.Prefab(Obj(name, 0, 0, null, tag));
	}

	static GameObject Obj(string name, float x = 0, float y = 0, GameObject parent = null, string tag = "Untagged", bool active = true, int layer = 0)
	{
		var go = new GameObject(name) { tag = tag, layer = layer };
		// The two-argument Vector3 sets z to 0. The position is given before the parent is set.
		go.transform.position = new Vector3(x, y);
		if (parent != null) go.transform.parent = parent.transform;
		// Activation comes last, after parenting; an object created inactive also makes its
		// children inactive in the hierarchy.
		go.SetActive(active);
		return go;
	}

	static Text Txt(string name, GameObject parent = null)
	{
		return Obj(name, 0, 0, parent).AddComponent<Text>();
	}

	static Text[] Txts(GameObject parent, params string[] names)
	{
		return names.Select(name => Txt(name, parent)).ToArray();
	}

	static Image Img(string name, Sprite sprite = null, float x = 0, float y = 0, GameObject parent = null, bool active = true)
	{
		// Images are always untagged and on layer 0, and a null sprite is allowed.
		var image = Obj(name, x, y, parent, "Untagged", active).AddComponent<Image>();
		image.sprite = sprite;
		return image;
	}

	static Sprite Spr(string name)
	{
		// A bare Sprite carrying only a name. This name is what Runner's show command prints in
		// brackets after an image.
		return new Sprite { name = name };
	}

	static Sprite[] Sprs(string prefix, int count)
	{
		// Numbering starts at 0, so Sprs("Hearts", 6) gives Hearts0 to Hearts5.
		return Enumerable.Range(0, count).Select(i => Spr(prefix + i)).ToArray();
	}
}
