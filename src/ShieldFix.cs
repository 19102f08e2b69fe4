/*
 * Makes the shield sprite fade near the end: ShieldFade plays once five seconds or less of shield
 * time remain. Otherwise the animation stops and the sprite is reset to white, as it also is on
 * enable.
 */
using UnityEngine;

public class ShieldFix : MonoBehaviour {

	private PowerupManager thePowerupManager;

	// Use this for initialization
	void Start () {
		thePowerupManager = FindObjectOfType<PowerupManager> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (thePowerupManager.shieldLengthCounter <= 5) {
			this.gameObject.GetComponent<Animation> ().Play ("ShieldFade");
		} else {
			this.gameObject.GetComponent<Animation> ().Stop ();
			this.gameObject.GetComponent<SpriteRenderer> ().color = Color.white;
		}
	}

	void OnEnable(){
		this.gameObject.GetComponent<SpriteRenderer> ().color = Color.white;
	}
}
