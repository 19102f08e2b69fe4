/*
 * A pooled pickup that becomes a crate, a shield or an extra-life item at random each time it is
 * enabled. When the player or the shield touches it, it passes crates and shields to
 * PowerupManager.
 */
using UnityEngine;

public class Powerups : MonoBehaviour {

	public bool crates;
	public bool shield;
	public bool oneUp;
	public float powerupLength;
	public float shieldLength;
	public Sprite[] powerupSprites;
	private AudioSource healSound;

	private PowerupManager thePowerupManager;
	private PlayerController thePlayer;
	// Use this for initialization
	void Start () {
		thePowerupManager = FindObjectOfType<PowerupManager> ();
		thePlayer = FindObjectOfType<PlayerController> ();
		healSound = GameObject.Find ("HealSound").GetComponent<AudioSource> ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnEnable(){
		// Integer Random.Range excludes 3, giving 0, 1 or 2 with equal odds. The same index picks
		// the sprite, so powerupSprites needs at least three entries.
		int powerupSelector = Random.Range (0, 3);

		switch(powerupSelector){
			case 0:
			crates = true;
			shield = false;
			oneUp = false;
			break;
		case 1:
			crates = false;
			shield = true;
			oneUp = false;
			break;
		case 2:
			crates = false;
			shield = false;
			oneUp = true;
			break;
		}
		GetComponent<SpriteRenderer>().sprite = powerupSprites[powerupSelector];
	}

	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.tag == "Player" || other.gameObject.tag =="Shield") {
			if (crates) {
				thePowerupManager.ActivatePowerup (crates, powerupLength);

			} else if (shield) {
				thePowerupManager.ActivateShieldPowerup (shield, shieldLength);
			}

		}
		if (other.gameObject.tag == "Monster") {
			// A monster touching the pickup is removed half the time.
			if(Random.Range(0f, 100f) < 50f){
			other.gameObject.SetActive (false);
			}
		}

		if (oneUp) {
			if (other.gameObject.tag == "Player") {
				// Health only rises while it is 4 or less, but the heal sound plays either way.
				if (thePlayer.curHealth <= 4) {
					thePlayer.curHealth += 1;
				}
				healSound.Play ();
			} else if (other.gameObject.tag == "Shield") {
				if (thePlayer.curHealth <= 4) {
					thePlayer.curHealth += 1;
				}
				healSound.Play ();
			}
		}

		// Any trigger contact removes the pickup, whatever touched it.
		gameObject.SetActive (false);
	}
}
