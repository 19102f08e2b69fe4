/*
 * Seeds the upgrade shop with starting values the first time it runs on a device. Start finds the
 * UpgradeManager. Unless the saved "OneTimeCounter" is already 1, it sets each upgrade's level,
 * per-purchase increment, price and bar index on that manager, writes the matching label text and
 * bar sprite, and saves every value to PlayerPrefs. It then stores 1 under "OneTimeCounter" so
 * later runs leave saved progress alone.
 */
using UnityEngine;

public class UpgradeFix : MonoBehaviour
{
	private UpgradeManager theUpgradeManager;

	public int onetimeCounter;
	// Start is called before the first frame update
	void Start()
    {
		// Needs an UpgradeManager in the scene; if none is found this is null and the first field
		// assignment below throws.
		theUpgradeManager = FindObjectOfType<UpgradeManager>();

		// GetInt returns 0 for a key that was never saved, so a fresh install takes the seeding
		// branch.
		onetimeCounter = PlayerPrefs.GetInt("OneTimeCounter");

		if (onetimeCounter != 1)
		{
			//---For Default
			theUpgradeManager.defAtkCount = 1;
			// defaultBomb slots 0, 1 and 2 hold the damage, increment and price labels, so this
			// array needs at least three Text entries.
			theUpgradeManager.defaultBomb[0].text = "(DMG: " + theUpgradeManager.defAtkCount + ")";
			PlayerPrefs.SetInt("DefaultAtk", theUpgradeManager.defAtkCount);

			theUpgradeManager.defDesAddCount = 1;
			theUpgradeManager.defaultBomb[1].text = "Damage + " + theUpgradeManager.defDesAddCount;
			PlayerPrefs.SetInt("DefaultDesCount", theUpgradeManager.defDesAddCount);

			theUpgradeManager.defPrice = 500;
			// The "n0" format groups thousands and shows no decimals, so 500 shows as "500" and
			// 1500 as "1,500" under a culture that uses commas.
			theUpgradeManager.defaultBomb[2].text = "" + theUpgradeManager.defPrice.ToString("n0");
			PlayerPrefs.SetInt("DefaultPrice", theUpgradeManager.defPrice);

			theUpgradeManager.defBarCount = 0;
			// Bar count 0 selects the first sprite in defBarInd, so that array must not be empty.
			theUpgradeManager.defBarUI[0].sprite = theUpgradeManager.defBarInd[theUpgradeManager.defBarCount];
			PlayerPrefs.SetInt("DefaultBar", theUpgradeManager.defBarCount);

			//---For Damage
			theUpgradeManager.dmgAtkCount = 5;
			theUpgradeManager.dmgDurCount = 10;
			theUpgradeManager.dmgBomb[0].text = "(DMG: " + theUpgradeManager.dmgAtkCount + ")";
			theUpgradeManager.dmgBomb[1].text = "(Dur: " + theUpgradeManager.dmgDurCount + ")";
			PlayerPrefs.SetInt("DmgAtk", theUpgradeManager.dmgAtkCount);
			// Durations are saved with SetFloat, unlike the other values, so they must be read
			// back with GetFloat under the same keys.
			PlayerPrefs.SetFloat("DmgDur", theUpgradeManager.dmgDurCount);

			// Index 0 of each two-slot array is the damage track and index 1 the duration track,
			// matching the DMG and Dur suffixes on the keys.
			theUpgradeManager.dmgDesAddCount[0] = 5;
			theUpgradeManager.dmgDesAddCount[1] = 5;
			theUpgradeManager.dmgDesBomb[0].text = "Damage + " + theUpgradeManager.dmgDesAddCount[0];
			theUpgradeManager.dmgDesBomb[1].text = "Duration + " + theUpgradeManager.dmgDesAddCount[1];
			PlayerPrefs.SetInt("DmgDesCountDMG", theUpgradeManager.dmgDesAddCount[0]);
			PlayerPrefs.SetInt("DmgDesCountDur", theUpgradeManager.dmgDesAddCount[1]);

			theUpgradeManager.dmgPrice[0] = 1500;
			theUpgradeManager.dmgPrice[1] = 1500;
			theUpgradeManager.dmgBomb[2].text = "" + theUpgradeManager.dmgPrice[0].ToString("n0");
			theUpgradeManager.dmgBomb[3].text = "" + theUpgradeManager.dmgPrice[1].ToString("n0");
			PlayerPrefs.SetInt("DmgPriceDMG", theUpgradeManager.dmgPrice[0]);
			PlayerPrefs.SetInt("DmgPriceDur", theUpgradeManager.dmgPrice[1]);

			theUpgradeManager.dmgBarCount[0] = 0;
			theUpgradeManager.dmgBarCount[1] = 0;
			theUpgradeManager.dmgBarUI[0].sprite = theUpgradeManager.dmgBarInd[theUpgradeManager.dmgBarCount[0]];
			theUpgradeManager.dmgBarUI[1].sprite = theUpgradeManager.dmgBarInd[theUpgradeManager.dmgBarCount[1]];
			PlayerPrefs.SetInt("DmgBarDMG", theUpgradeManager.dmgBarCount[0]);
			PlayerPrefs.SetInt("DmgBarDur", theUpgradeManager.dmgBarCount[1]);

			//---For Ice
			theUpgradeManager.iceAtkCount = 3;
			theUpgradeManager.iceDurCount = 7;
			theUpgradeManager.iceBomb[0].text = "(DMG: " + theUpgradeManager.iceAtkCount + ")";
			theUpgradeManager.iceBomb[1].text = "(Dur: " + theUpgradeManager.iceDurCount + ")";
			PlayerPrefs.SetInt("IceAtk", theUpgradeManager.iceAtkCount);
			PlayerPrefs.SetFloat("IceDur", theUpgradeManager.iceDurCount);

			theUpgradeManager.iceDesAddCount[0] = 4;
			theUpgradeManager.iceDesAddCount[1] = 5;
			theUpgradeManager.iceDesBomb[0].text = "Damage + " + theUpgradeManager.iceDesAddCount[0];
			theUpgradeManager.iceDesBomb[1].text = "Duration + " + theUpgradeManager.iceDesAddCount[1];
			PlayerPrefs.SetInt("IceDesCountDMG", theUpgradeManager.iceDesAddCount[0]);
			PlayerPrefs.SetInt("IceDesCountDur", theUpgradeManager.iceDesAddCount[1]);

			theUpgradeManager.icePrice[0] = 1500;
			theUpgradeManager.icePrice[1] = 1500;
			theUpgradeManager.iceBomb[2].text = "" + theUpgradeManager.icePrice[0].ToString("n0");
			theUpgradeManager.iceBomb[3].text = "" + theUpgradeManager.icePrice[1].ToString("n0");
			PlayerPrefs.SetInt("IcePriceDMG", theUpgradeManager.icePrice[0]);
			PlayerPrefs.SetInt("IcePriceDur", theUpgradeManager.icePrice[1]);

			theUpgradeManager.iceBarCount[0] = 0;
			theUpgradeManager.iceBarCount[1] = 0;
			theUpgradeManager.iceBarUI[0].sprite = theUpgradeManager.iceBarInd[theUpgradeManager.iceBarCount[0]];
			theUpgradeManager.iceBarUI[1].sprite = theUpgradeManager.iceBarInd[theUpgradeManager.iceBarCount[1]];
			PlayerPrefs.SetInt("IceBarDMG", theUpgradeManager.iceBarCount[0]);
			PlayerPrefs.SetInt("IceBarDur", theUpgradeManager.iceBarCount[1]);

			//---For Shield
			theUpgradeManager.shieldDurCount = 10;
			theUpgradeManager.shield[0].text = "(Dur: " + theUpgradeManager.shieldDurCount + ")";
			PlayerPrefs.SetFloat("ShieldDur", theUpgradeManager.shieldDurCount);

			theUpgradeManager.shieldDesAddCount = 5;
			theUpgradeManager.shield[1].text = "Duration + " + theUpgradeManager.shieldDesAddCount;
			PlayerPrefs.SetInt("ShieldDesCount", theUpgradeManager.shieldDesAddCount);

			theUpgradeManager.shieldPrice = 500;
			theUpgradeManager.shield[2].text = "" + theUpgradeManager.shieldPrice.ToString("n0");
			PlayerPrefs.SetInt("ShieldPrice", theUpgradeManager.shieldPrice);

			theUpgradeManager.shieldBarCount = 0;
			theUpgradeManager.shieldBarUI[0].sprite = theUpgradeManager.shieldBarInd[theUpgradeManager.shieldBarCount];
			PlayerPrefs.SetInt("ShieldBar", theUpgradeManager.shieldBarCount);
		}

		// This is set after the branch so it is written on every Start, keeping the flag at 1 once
		// seeding has happened.
		onetimeCounter = 1;
		PlayerPrefs.SetInt("OneTimeCounter", onetimeCounter);

	}

    // Update is called once per frame
    void Update()
    {
        
    }
}
