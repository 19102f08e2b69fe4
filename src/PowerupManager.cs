/*
 * Keeps the timers for the two timed powerups. A crate picks one of two wave types and publishes
 * its index through the PlayerPrefs key TheWave for PlayerAttack, resetting it to 0 when the crate
 * expires. The shield shows theShieldSprite until its timer runs out, and the sprite is hidden
 * whenever no shield is active.
 */
using UnityEngine;

public class PowerupManager : MonoBehaviour {
	
	public bool theCrates;
	public bool theShield;

	public bool powerupActive;
	public bool shieldupActive;
	public bool canShield;

	public float powerupLengthCounter;
	public float shieldLengthCounter;
	public int crateSelector;
	public GameObject theShieldSprite;

	public PlayerController thePlayer;
	// Use this for initialization
	void Start () {
		thePlayer = FindObjectOfType<PlayerController> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (powerupActive) {
			powerupLengthCounter -= Time.deltaTime;
			if (theCrates) {
				// Written every frame while active, so the crate index holds for the whole
				// powerup.
				PlayerPrefs.SetInt ("TheWave", crateSelector);
			}
			if (powerupLengthCounter <= 0) {
				crateSelector = 0;
				PlayerPrefs.SetInt ("TheWave", crateSelector);
				theCrates = false;
				powerupActive = false;
			}
		}
		if (shieldupActive) {
			shieldLengthCounter -= Time.deltaTime;
			if (theShield) {
				theShieldSprite.SetActive (true);
			}
			if (shieldLengthCounter <= 0) {
				theShieldSprite.SetActive (false);
				theShield = false;
				shieldupActive = false;
			}
		} else {
			theShieldSprite.SetActive (false);
		}
	}
	
	public void ActivatePowerup(bool crates, float ctime){
		// Integer Random.Range excludes the upper bound, so this is 1 or 2. Both durations come
		// from PlayerPrefs and replace ctime.
		crateSelector = Random.Range (1, 3);
		theCrates = crates;
		if (crateSelector == 1) {
			powerupLengthCounter = ctime = PlayerPrefs.GetFloat ("DmgDur");
			FindObjectOfType<HUD>().FillAmountReset();
		}
		if (crateSelector == 2) {
			powerupLengthCounter = ctime = PlayerPrefs.GetFloat ("IceDur");
			FindObjectOfType<HUD> ().FillAmountReset ();
		}
		powerupActive = true;
	}

	public void ActivateShieldPowerup(bool shield, float stime){
		theShield = shield;
		shieldLengthCounter = stime = PlayerPrefs.GetFloat ("ShieldDur");
		shieldupActive = true;
	}
}
