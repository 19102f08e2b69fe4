/*
 * Checks the menu scenes: the splash fade and its switch to the main menu, the tap that closes the
 * main menu's gates, the stage select's panels, locks and quit prompt, and the upgrade shop's
 * prices, bars and coin spending. Each test loads a scene, drives it with wait, key and call
 * commands and reads back Text strings, sprite names, positions, Engine.sceneName and PlayerPrefs.
 * Because GameTest erases PlayerPrefs first, a test sets any key it needs before Load.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void SplashFadesInAndOutThenLoadsTheMainMenu()
	{
		Load("Splash");
		var splash = Obj("SplashImage").GetComponent<Image>().canvasRenderer;
		// The alpha checks fall at 0.05 s (under 0.1), 2.45 s (1) and 4.9 s (under 0.1 again). The
		// scene is still Splash then and must be MainMenu by 5.1 s.
		Do("wait 0.05");
		Assert.True(splash.GetAlpha() < 0.1f);
		Do("wait 2.4");
		Assert.Equal(1f, splash.GetAlpha(), 2);
		Do("wait 2.45");
		Assert.True(splash.GetAlpha() < 0.1f);
		Assert.Equal("Splash", Engine.sceneName);
		Do("wait 0.2");
		Assert.Equal("MainMenu", Engine.sceneName);
	}

	[Fact]
	public void ATapClosesTheGatesThenLoadsTheStageSelect()
	{
		Load("MainMenu");
		// The tap is a press and a release 0.1 s apart; 0.5 s later the gates must be shut at
		// ±2.5, and within another 0.3 s the stage select loads.
		Do("wait 0.1", "down Mouse0", "wait 0.1", "up Mouse0", "wait 0.5");
		Assert.Equal(-2.5f, Pos("GateL").x);
		Assert.Equal(2.5f, Pos("GateR").x);
		Assert.Equal("MainMenu", Engine.sceneName);
		Do("wait 0.3");
		Assert.Equal("StageSelect", Engine.sceneName);
	}

	[Fact]
	public void StageSelectOpensTheUnlockedStages()
	{
		Load("StageSelect");
		Do("wait 1");
		Assert.Equal(-12f, Pos("GateL").x);
		Assert.Equal(12f, Pos("GateR").x);
		// With erased prefs stage 2 is locked, so asking for it opens no panel.
		Do("call StageManager Stage2", "wait 0.1");
		Assert.Null(Obj("Panel"));

		// A rank of 2 on stage 1 must show the Stars2 sprite and unlock stage 2: its lock object
		// is gone and Box2 exists.
		PlayerPrefs.SetInt("StarRank1", 2);
		Do("call StageManager Stage1", "wait 0.1");
		Assert.Equal(new[] { "Stage 1", "Kill Monsters as Many as You Can", "10", "20", "30", "Stars2" },
			new[] { Text("Title"), Text("Mission"), Text("Objective1"), Text("Objective2"), Text("Objective3"), Sprite("Stars") });
		Assert.Equal(1, PlayerPrefs.GetInt("StageNumber"));
		Assert.False(Obj("Box1").GetComponent<Animation>().enabled);
		Assert.Equal(1f, Obj("Box1").GetComponent<Image>().color.a);
		Assert.Null(Obj("Stage2Lock"));
		Assert.NotNull(Obj("Box2"));

		Do("call StageManager Return", "wait 0.1");
		Assert.Null(Obj("Panel"));
		Do("call StageManager Stage2", "wait 0.1");
		Assert.Equal(new[] { "Stage 2", "25", "50", "100" }, new[] { Text("Title"), Text("Objective1"), Text("Objective2"), Text("Objective3") });
		Assert.Equal(2, PlayerPrefs.GetInt("StageNumber"));
		// Escape closes the open panel as Return does.
		Do("down Escape", "wait 0.05", "up Escape");
		Assert.Null(Obj("Panel"));

		Do("call StageManager Stage1", "call StageManager Play", "wait 0.05");
		Assert.Equal("Stage1", Engine.sceneName);
	}

	[Fact]
	public void TheBackButtonQuitsOnASecondPressWithinTwoSeconds()
	{
		Load("StageSelect");
		// The second press comes 2.25 s after the first, outside the two-second window, so the
		// prompt prints again and nothing quits. The third comes 1.05 s after the second and
		// quits.
		Do("wait 0.1", "down Escape", "wait 0.05", "up Escape", "wait 2.2", "down Escape", "wait 0.05", "up Escape");
		Assert.Equal(2, Regex.Matches(output.ToString(), "Press back button again to exit").Count);
		Assert.False(Engine.quitRequested);
		Do("wait 1", "down Escape", "wait 0.05");
		Assert.True(Engine.quitRequested);
	}

	// Each upgrade: its method, the stat it raises, its price and its bar.
	static readonly string[][] upgrades =
	{
		new[] { "UpgradeDefaultBomb", "DefaultAtk", "DefaultPrice", "DefaultBar" },
		new[] { "UpgradeDMGBombDamage", "DmgAtk", "DmgPriceDMG", "DmgBarDMG" },
		new[] { "UpgradeDMGBombDuration", "DmgDur", "DmgPriceDur", "DmgBarDur" },
		new[] { "UpgradeICEBombDamage", "IceAtk", "IcePriceDMG", "IceBarDMG" },
		new[] { "UpgradeICEBombDuration", "IceDur", "IcePriceDur", "IceBarDur" },
		new[] { "UpgradeShield", "ShieldDur", "ShieldPrice", "ShieldBar" },
	};

	/// <summary>
	/// GetInt and GetFloat each give 0 for a key stored as the other kind, so the sum reads a stat
	/// whichever way it was saved.
	/// </summary>
	static float Pref(string key) { return PlayerPrefs.GetInt(key) + PlayerPrefs.GetFloat(key); }

	[Fact]
	public void UpgradesSpendTheCoinsOnTheirOwnStat()
	{
		Load("StageSelect");
		// With no coins the purchase fails, yet the keys must already hold these starting values
		// and the bar must stay at 0.
		Do("wait 0.1", "call StageManager Upgrades", "call UpgradeManager UpgradeDefaultBomb", "wait 0.05");
		Assert.Equal(new float[] { 1, 500, 0, 5, 1500, 10, 3, 7, 10, 500 },
			new[] { "DefaultAtk", "DefaultPrice", "DefaultBar", "DmgAtk", "DmgPriceDMG", "DmgDur", "IceAtk", "IceDur", "ShieldDur", "ShieldPrice" }.Select(Pref));
		Assert.Equal("(DMG: 1)", Text("DefaultBombDmg"));

		// 600 coins buy one level: 600 - 500 leaves 100, DefaultAtk goes from 1 to 2, the bar from
		// 0 to 1 and the price from 500 to 1000, shown as "1,000".
		PlayerPrefs.SetInt("OverAllCoins", 600);
		Load("StageSelect");
		Do("wait 0.1", "call StageManager Upgrades", "call UpgradeManager UpgradeDefaultBomb", "wait 0.05");
		Assert.Equal(new[] { 100, 2, 1, 1000 }, new[] { "OverAllCoins", "DefaultAtk", "DefaultBar", "DefaultPrice" }.Select(PlayerPrefs.GetInt));
		Assert.Equal(new[] { "100", "(DMG: 2)", "Damage + 2", "1,000", "Bar1" },
			new[] { Text("TotalCoinText"), Text("DefaultBombDmg"), Text("DefaultBombAdd"), Text("DefaultBombPrice"), Sprite("DefaultBombBar") });
		// Loading the scene again must keep the bought level.
		Load("StageSelect");
		Do("wait 0.1");
		Assert.Equal(2, PlayerPrefs.GetInt("DefaultAtk"));

		PlayerPrefs.SetInt("OverAllCoins", 100000);
		Load("StageSelect");
		Do("wait 0.1", "call StageManager Upgrades");
		// Each upgrade must raise its own stat and price and move its bar up by exactly one.
		foreach (var u in upgrades)
		{
			float stat = Pref(u[1]), price = Pref(u[2]), bar = Pref(u[3]);
			Do("call UpgradeManager " + u[0]);
			Assert.True(Pref(u[1]) > stat && Pref(u[2]) > price && Pref(u[3]) == bar + 1, u[0]);
		}
		// After the loop's first shield level, four more bring ShieldBar to 5. A further purchase
		// must spend nothing and show the maximum.
		Do("call UpgradeManager UpgradeShield", "call UpgradeManager UpgradeShield", "call UpgradeManager UpgradeShield", "call UpgradeManager UpgradeShield", "wait 0.05");
		int coins = PlayerPrefs.GetInt("OverAllCoins");
		Do("call UpgradeManager UpgradeShield", "wait 0.05");
		Assert.Equal(new[] { "MAX LEVEL", "MAX", "Bar5" }, new[] { Text("ShieldAdd"), Text("ShieldPrice"), Sprite("ShieldBar") });
		Assert.Equal(coins, PlayerPrefs.GetInt("OverAllCoins"));
		Assert.Equal(5, PlayerPrefs.GetInt("ShieldBar"));
	}
}
