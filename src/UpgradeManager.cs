/*
 * Runs an upgrade shop for four items (the default, DMG, ICE and shield bombs) and keeps each
 * upgrade's stat, step size, next price and level in PlayerPrefs. Start reads every saved value,
 * writes it into the UI Text fields and picks a level-bar sprite by level index. Each public
 * upgrade method checks the shared coin total on the CoinManager found in Start and adds the
 * stored step to the stat. It then takes the coins, raises the level, sets a fixed step and the
 * next price from a per-level table, and saves each change at once. Update runs every frame and
 * relabels any upgrade at level 5 as maxed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

using com.garlefen.androidnativeplugin;

public class UpgradeManager : MonoBehaviour
{
    /// <summary>
    /// Per item, AtkCount or DurCount is the current stat, DesAddCount is what the next upgrade
    /// adds, Price is the cost of the next upgrade and BarCount is the level from 0 to 5. Start
    /// overwrites all of them from PlayerPrefs.
    /// </summary>
    public int defAtkCount;
    public int defDesAddCount;
    public int defPrice;
    public int defBarCount;
    public Text[] defaultBomb;
    public Image[] defBarUI;
    /// <summary>
    /// Indexed by level 0 to 5, so each Ind sprite array needs at least six entries or showing a
    /// level 5 bar throws.
    /// </summary>
    public Sprite[] defBarInd;

    public int dmgAtkCount;
    public float dmgDurCount;
    /// <summary>
    /// In these two-slot arrays, index 0 is the damage upgrade and index 1 is the duration upgrade.
    /// The Text arrays use 0 and 1 for the stats and 2 and 3 for the matching prices.
    /// </summary>
    public int[] dmgDesAddCount;
    public int[] dmgPrice;
    public int[] dmgBarCount;
    public Text[] dmgBomb;
    public Text[] dmgDesBomb;
    public Image[] dmgBarUI;
    public Sprite[] dmgBarInd;

    public int iceAtkCount;
    public float iceDurCount;
    public int[] iceDesAddCount;
    public int[] icePrice;
    public int[] iceBarCount;
    public Text[] iceBomb;
    public Text[] iceDesBomb;
    public Image[] iceBarUI;
    public Sprite[] iceBarInd;

    public float shieldDurCount;
    public int shieldDesAddCount;
    public int shieldPrice;
    public int shieldBarCount;
    public Text[] shield;
    public Image[] shieldBarUI;
    public Sprite[] shieldBarInd;

    /// <summary>
    /// Holds the shared coin total: every upgrade reads and lowers totalCoinCount on it and saves
    /// the result under OverAllCoins.
    /// </summary>
    private CoinManager theCoinManager;

    void Start()
    {
        // Looked up once, so an upgrade call made before Start runs, or in a scene with no
        // CoinManager, meets a null reference.
        theCoinManager = FindObjectOfType<CoinManager>();

        //default bomb
        defAtkCount = PlayerPrefs.GetInt("DefaultAtk");
        // PlayerPrefs.GetInt returns 0 for a key never saved, so each value read here is 0 until
        // an upgrade writes it.
        defaultBomb[0].text = "(DMG: " + defAtkCount + ")";
        defDesAddCount = PlayerPrefs.GetInt("DefaultDesCount");
        defaultBomb[1].text = "Damage + " + defDesAddCount;
        defPrice = PlayerPrefs.GetInt("DefaultPrice");
        // The n0 format adds group separators and drops decimals, so 2500 shows as 2,500 under an
        // English culture.
        defaultBomb[2].text = "" + defPrice.ToString("n0");
        defBarCount = PlayerPrefs.GetInt("DefaultBar");
        // The saved level picks the bar sprite; for example, level 3 shows defBarInd[3].
        defBarUI[0].sprite = defBarInd[defBarCount];
        
        //DMG Bomb
        dmgAtkCount = PlayerPrefs.GetInt("DmgAtk");
        // Durations are saved with SetFloat, so they must be read back with GetFloat under the
        // same key.
        dmgDurCount = PlayerPrefs.GetFloat("DmgDur");
        dmgBomb[0].text = "(DMG: " + dmgAtkCount + ")";
        dmgBomb[1].text = "(Dur: " + dmgDurCount + ")";

        dmgDesAddCount[0] = PlayerPrefs.GetInt("DmgDesCountDMG");
        dmgDesAddCount[1] = PlayerPrefs.GetInt("DmgDesCountDur");
        dmgDesBomb[0].text = "Damage + " + dmgDesAddCount[0];
        dmgDesBomb[1].text = "Duration + " + dmgDesAddCount[1];

        dmgPrice[0] = PlayerPrefs.GetInt("DmgPriceDMG");
        dmgPrice[1] = PlayerPrefs.GetInt("DmgPriceDur");
        dmgBomb[2].text = "" + dmgPrice[0].ToString("n0");
        dmgBomb[3].text = "" + dmgPrice[1].ToString("n0");

        dmgBarCount[0] = PlayerPrefs.GetInt("DmgBarDMG");
        dmgBarCount[1] = PlayerPrefs.GetInt("DmgBarDur");
        // Each of the two DMG upgrades has its own level and bar, read from separate keys.
        dmgBarUI[0].sprite = dmgBarInd[dmgBarCount[0]];
        dmgBarUI[1].sprite = dmgBarInd[dmgBarCount[1]];

        //ICE Bomb
        iceAtkCount = PlayerPrefs.GetInt("IceAtk");
        iceDurCount = PlayerPrefs.GetFloat("IceDur");
        iceBomb[0].text = "(DMG: " + iceAtkCount + ")";
        iceBomb[1].text = "(Dur: " + iceDurCount + ")";

        iceDesAddCount[0] = PlayerPrefs.GetInt("IceDesCountDMG");
        iceDesAddCount[1] = PlayerPrefs.GetInt("IceDesCountDur");
        iceDesBomb[0].text = "Damage + " + iceDesAddCount[0];
        iceDesBomb[1].text = "Duration + " + iceDesAddCount[1];

        icePrice[0] = PlayerPrefs.GetInt("IcePriceDMG");
        icePrice[1] = PlayerPrefs.GetInt("IcePriceDur");
        iceBomb[2].text = "" + icePrice[0].ToString("n0");
        iceBomb[3].text = "" + icePrice[1].ToString("n0");

        iceBarCount[0] = PlayerPrefs.GetInt("IceBarDMG");
        iceBarCount[1] = PlayerPrefs.GetInt("IceBarDur");
        iceBarUI[0].sprite = iceBarInd[iceBarCount[0]];
        iceBarUI[1].sprite = iceBarInd[iceBarCount[1]];


        //Shield Bomb
        shieldDurCount = PlayerPrefs.GetFloat("ShieldDur");
        shield[0].text = "(Dur: " + shieldDurCount + ")";
        shieldDesAddCount = PlayerPrefs.GetInt("ShieldDesCount");
        shield[1].text = "Duration + " + shieldDesAddCount;
        shieldPrice = PlayerPrefs.GetInt("ShieldPrice");
        shield[2].text = "" + shieldPrice.ToString("n0");
        shieldBarCount = PlayerPrefs.GetInt("ShieldBar");
        shieldBarUI[0].sprite = shieldBarInd[shieldBarCount];
    }
    /// <summary>
    /// Checks every frame, so the MAX labels replace the price text that Start and the upgrade
    /// methods write. At level 5 the stored price keeps its level-4 value but is no longer shown.
    /// </summary>
    void Update()
    {
        if (defBarCount == 5)
        {
            defaultBomb[1].text = "MAX LEVEL";
            defaultBomb[2].text = "MAX";
        }
        if (dmgBarCount[0] == 5)
        {
            dmgDesBomb[0].text = "MAX LEVEL";
            dmgBomb[2].text = "MAX";
        }
        if (dmgBarCount[1] == 5)
        {
            dmgDesBomb[1].text = "MAX LEVEL";
            dmgBomb[3].text = "MAX";
        }
        if (iceBarCount[0] == 5)
        {
            iceDesBomb[0].text = "MAX LEVEL";
            iceBomb[2].text = "MAX";
        }
        if (iceBarCount[1] == 5)
        {
            iceDesBomb[1].text = "MAX LEVEL";
            iceBomb[3].text = "MAX";
        }
        if (shieldBarCount == 5)
        {
            shield[1].text = "MAX LEVEL";
            shield[2].text = "MAX";
        }
    }

    #region Default Bomb
    /// <summary>
    /// The call does nothing unless the coins cover the price and the level is below 5. The stored
    /// step is added before it is reset to 2, so each purchase uses the step saved by the one
    /// before; for example, damage 10 with step 2 becomes 12.
    /// </summary>
    public void UpgradeDefaultBomb()
    {
        if (theCoinManager.totalCoinCount >= defPrice && defBarCount != 5)
        {
            defAtkCount += defDesAddCount;
            PlayerPrefs.SetInt("DefaultAtk", defAtkCount);

            // The coin spend is saved at once, so it is kept even if the scene is left straight
            // after.
            theCoinManager.totalCoinCount -= defPrice;
            PlayerPrefs.SetInt("OverAllCoins", theCoinManager.totalCoinCount);

            defaultBomb[0].text = "(DMG: " + defAtkCount + ")";

            // The level rises before the sprite lookup, so the bar shows the new level. Going from
            // 4 to 5 also blocks further calls.
            defBarCount++;
            PlayerPrefs.SetInt("DefaultBar", defBarCount);
            defBarUI[0].sprite = defBarInd[defBarCount];

            defDesAddCount = 2;
            PlayerPrefs.SetInt("DefaultDesCount", defDesAddCount);
            defaultBomb[1].text = "Damage + " + defDesAddCount;

            // Sets the price of the next upgrade from the new level: 1,000 at level 1, 2,500 at 2,
            // 3,500 at 3 and 5,000 at 4. At level 5 no branch matches, so the price stays as it
            // was.
            if (defBarCount == 1)
            {
                defPrice = 1000;
            }
            else if (defBarCount == 2)
            {
                defPrice = 2500;
            }
            else if (defBarCount == 3)
            {
                defPrice = 3500;
            }
            else if (defBarCount == 4)
            {
                defPrice = 5000;
            }
            // The price label is written even at level 5, and Update swaps it for MAX on the next
            // frame.
            defaultBomb[2].text = "" + defPrice.ToString("n0");
            PlayerPrefs.SetInt("DefaultPrice", defPrice);
        }
    }
    #endregion
    #region DMG Bomb
    /// <summary>
    /// Follows the same flow as UpgradeDefaultBomb for DMG damage in slot 0. The step becomes 10,
    /// and the next prices for levels 1 to 4 are 3,000, 4,500, 6,000 and 10,000.
    /// </summary>
    public void UpgradeDMGBombDamage()
    {
        if (theCoinManager.totalCoinCount >= dmgPrice[0] && dmgBarCount[0] != 5)
        {
            dmgAtkCount += dmgDesAddCount[0];
            PlayerPrefs.SetInt("DmgAtk", dmgAtkCount);

            theCoinManager.totalCoinCount -= dmgPrice[0];
            PlayerPrefs.SetInt("OverAllCoins", theCoinManager.totalCoinCount);

            dmgBomb[0].text = "(DMG: " + dmgAtkCount + ")";

            dmgBarCount[0]++;
            PlayerPrefs.SetInt("DmgBarDMG", dmgBarCount[0]);
            dmgBarUI[0].sprite = dmgBarInd[dmgBarCount[0]];

            dmgDesAddCount[0] = 10;
            PlayerPrefs.SetInt("DmgDesCountDMG", dmgDesAddCount[0]);
            dmgDesBomb[0].text = "Damage + " + dmgDesAddCount[0];

            if (dmgBarCount[0] == 1)
            {
                dmgPrice[0] = 3000;
            }
            else if (dmgBarCount[0] == 2)
            {
                dmgPrice[0] = 4500;
            }
            else if (dmgBarCount[0] == 3)
            {
                dmgPrice[0] = 6000;
            }
            else if (dmgBarCount[0] == 4)
            {
                dmgPrice[0] = 10000;
            }

            dmgBomb[2].text = "" + dmgPrice[0].ToString("n0");
            PlayerPrefs.SetInt("DmgPriceDMG", dmgPrice[0]);
        }
    }
    /// <summary>
    /// Raises the DMG duration in slot 1. The int step is added to the float duration, so 3 plus a
    /// step of 5 gives 8. Later steps are 5, with prices of 3,000, 5,000, 7,000 and 12,000 for
    /// levels 1 to 4.
    /// </summary>
    public void UpgradeDMGBombDuration()
    {
        if (theCoinManager.totalCoinCount >= dmgPrice[1] && dmgBarCount[1] != 5)
        {
            dmgDurCount += dmgDesAddCount[1];
            PlayerPrefs.SetFloat("DmgDur", dmgDurCount);

            theCoinManager.totalCoinCount -= dmgPrice[1];
            PlayerPrefs.SetInt("OverAllCoins", theCoinManager.totalCoinCount);

            dmgBomb[1].text = "(Dur: " + dmgDurCount + ")";

            dmgBarCount[1]++;
            PlayerPrefs.SetInt("DmgBarDur", dmgBarCount[1]);
            dmgBarUI[1].sprite = dmgBarInd[dmgBarCount[1]];

            dmgDesAddCount[1] = 5;
            PlayerPrefs.SetInt("DmgDesCountDur", dmgDesAddCount[1]);
            dmgDesBomb[1].text = "Duration + " + dmgDesAddCount[1];

            if (dmgBarCount[1] == 1)
            {
                dmgPrice[1] = 3000;
            }
            else if (dmgBarCount[1] == 2)
            {
                dmgPrice[1] = 5000;
            }
            else if (dmgBarCount[1] == 3)
            {
                dmgPrice[1] = 7000;
            }
            else if (dmgBarCount[1] == 4)
            {
                dmgPrice[1] = 12000;
            }

            dmgBomb[3].text = "" + dmgPrice[1].ToString("n0");
            PlayerPrefs.SetInt("DmgPriceDur", dmgPrice[1]);
        }
    }
    #endregion
    #region ICE Bomb
    /// <summary>
    /// ICE damage in slot 0 follows the same pattern, with a step of 2 and prices of 3,000, 4,500,
    /// 6,000 and 10,000 for levels 1 to 4.
    /// </summary>
    public void UpgradeICEBombDamage()
    {
        if (theCoinManager.totalCoinCount >= icePrice[0] && iceBarCount[0] != 5)
        {
            iceAtkCount += iceDesAddCount[0];
            PlayerPrefs.SetInt("IceAtk", iceAtkCount);

            theCoinManager.totalCoinCount -= icePrice[0];
            PlayerPrefs.SetInt("OverAllCoins", theCoinManager.totalCoinCount);

            iceBomb[0].text = "(DMG: " + iceAtkCount + ")";

            iceBarCount[0] += 1;
            PlayerPrefs.SetInt("IceBarDMG", iceBarCount[0]);
            iceBarUI[0].sprite = iceBarInd[iceBarCount[0]];

            iceDesAddCount[0] = 2;
            PlayerPrefs.SetInt("IceDesCountDMG", iceDesAddCount[0]);
            iceDesBomb[0].text = "Damage + " + iceDesAddCount[0];

            if (iceBarCount[0] == 1)
            {
                icePrice[0] = 3000;
            }
            else if (iceBarCount[0] == 2)
            {
                icePrice[0] = 4500;
            }
            else if (iceBarCount[0] == 3)
            {
                icePrice[0] = 6000;
            }
            else if (iceBarCount[0] == 4)
            {
                icePrice[0] = 10000;
            }

            iceBomb[2].text = "" + icePrice[0].ToString("n0");
            PlayerPrefs.SetInt("IcePriceDMG", icePrice[0]);
        }
    }
    /// <summary>
    /// ICE duration in slot 1 adds its int step to the float duration. The step becomes 2 and
    /// prices match the ICE damage table.
    /// </summary>
    public void UpgradeICEBombDuration()
    {
        if (theCoinManager.totalCoinCount >= icePrice[1] && iceBarCount[1] != 5)
        {
            iceDurCount += iceDesAddCount[1];
            PlayerPrefs.SetFloat("IceDur", iceDurCount);

            theCoinManager.totalCoinCount -= icePrice[1];
            PlayerPrefs.SetInt("OverAllCoins", theCoinManager.totalCoinCount);

            iceBomb[1].text = "(Dur: " + iceDurCount + ")";

            iceBarCount[1]++;
            PlayerPrefs.SetInt("IceBarDur", iceBarCount[1]);
            iceBarUI[1].sprite = iceBarInd[iceBarCount[1]];

            iceDesAddCount[1] = 2;
            PlayerPrefs.SetInt("IceDesCountDur", iceDesAddCount[1]);
            iceDesBomb[1].text = "Duration + " + iceDesAddCount[1];

            if (iceBarCount[1] == 1)
            {
                icePrice[1] = 3000;
            }
            else if (iceBarCount[1] == 2)
            {
                icePrice[1] = 4500;
            }
            else if (iceBarCount[1] == 3)
            {
                icePrice[1] = 6000;
            }
            else if (iceBarCount[1] == 4)
            {
                icePrice[1] = 10000;
            }

            iceBomb[3].text = "" + icePrice[1].ToString("n0");
            PlayerPrefs.SetInt("IcePriceDur", icePrice[1]);
        }
    }
    #endregion
    #region Shield
    /// <summary>
    /// The shield has only a duration stat. Its step becomes 5 and its price table matches the
    /// default bomb's: 1,000, 2,500, 3,500 and 5,000.
    /// </summary>
    public void UpgradeShield()
    {
        if (theCoinManager.totalCoinCount >= shieldPrice && shieldBarCount != 5)
        {
            shieldDurCount += shieldDesAddCount;
            PlayerPrefs.SetFloat("ShieldDur", shieldDurCount);

            theCoinManager.totalCoinCount -= shieldPrice;
            PlayerPrefs.SetInt("OverAllCoins", theCoinManager.totalCoinCount);

            shield[0].text = "(Dur: " + shieldDurCount + ")";

            shieldBarCount++;
            PlayerPrefs.SetInt("ShieldBar", shieldBarCount);
            shieldBarUI[0].sprite = shieldBarInd[shieldBarCount];

            shieldDesAddCount = 5;
            PlayerPrefs.SetInt("ShieldDesCount", shieldDesAddCount);
            shield[1].text = "Duration + " + shieldDesAddCount;

            if (shieldBarCount == 1)
            {
                shieldPrice = 1000;
            }
            else if (shieldBarCount == 2)
            {
                shieldPrice = 2500;
            }
            else if (shieldBarCount == 3)
            {
                shieldPrice = 3500;
            }
            else if (shieldBarCount == 4)
            {
                shieldPrice = 5000;
            }
            // As with the other items, Update replaces this price label with MAX once the level
            // reaches 5.
            shield[2].text = "" + shieldPrice.ToString("n0");
            PlayerPrefs.SetInt("ShieldPrice", shieldPrice);
        }
    }
    #endregion
}
