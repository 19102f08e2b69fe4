/*
 * Fires the wave projectile and drives the Animator flags. A cooldown limits how often Attack
 * fires, and a separate timer keeps the Attacking flag on briefly after each shot. The prefab
 * index comes each frame from the PlayerPrefs key TheWave, which Start resets to 0.
 */
using UnityEngine;

public class PlayerAttack : MonoBehaviour {

	private bool attacking;
	public bool canAttack;
	public bool coolDown;
	public float attackTimer;
	public float attackCd;
	public float attackCool;
	public float attackCoolStore;
	public Transform firePoint;

	public GameObject[] theWave;
	private int WaveSelector;

	private Animator anim;
	private PlayerController thePlayer;
	// Use this for initialization
	void Start () {
		anim = GetComponentInParent<Animator> ();
		thePlayer = GetComponentInParent<PlayerController> ();
		attackCoolStore = attackCool;
		canAttack = true;
		WaveSelector = 0;
		PlayerPrefs.SetInt ("TheWave", WaveSelector);
	}
	
	// Update is called once per frame
	void Update () {
		WaveSelector = PlayerPrefs.GetInt ("TheWave");
		// After a shot, attackCool counts down and is then restored from attackCoolStore, which
		// allows the next shot. With attackCool 0.5, that is 0.5 seconds later.
		if (coolDown) {
			attackCool -= Time.deltaTime;
		}
		if (attackCool <= 0f) {
			canAttack = true;
			coolDown = false;
			attackCool = attackCoolStore;
		}
		if (attacking) {
			if (attackTimer >= 0) {
				attackTimer -= Time.deltaTime;
			} else {
				attacking = false;
			}
		}

		anim.SetBool ("Attacking", attacking);
		anim.SetFloat ("Speed", thePlayer.rgbd2D.velocity.x);
		anim.SetBool ("Grounded", thePlayer.grounded);
	}

	public void Attack(){
		if (thePlayer.controls) {
			if (canAttack) {
				attacking = true;
				// WaveSelector must be a valid index into theWave.
				Instantiate (theWave[WaveSelector], firePoint.position, firePoint.rotation);
				canAttack=false;
				coolDown = true;
				attackTimer = attackCd;
			}
		}
	}
}
