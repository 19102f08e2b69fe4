/*
 * Runs the player. Every frame it forces the horizontal speed to moveSpeed, checks ground contact,
 * handles a held variable-height jump with one extra jump in the air, caps health and calls Die
 * once health runs out. Jump input comes either from Space/Return in Update or from JumpDown,
 * JumpStay and JumpUp, which share jumpTimeCounter, stoppedJumping and canDoubleJump. Trigger
 * contacts with traps, monsters, alien attacks and the boss either deal damage or, while
 * PowerupManager's shield is on, remove the threat and award score.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {

	public float moveSpeed;
	public float moveSpeedStore;

	public float jumpForce;
	public float jumpTime;
	private float jumpTimeCounter;

	public int curHealth;
	public int maxHealth;
	private int scoreToGive;
	public int alienDamage;

	private bool stoppedJumping;
	private bool canDoubleJump;

	public Rigidbody2D rgbd2D;

	public bool grounded;
	public LayerMask whatIsGround;
	public Transform groundCheck;
	public float groundCheckRadius;

	public GameManager theGameManager;

	public bool controls;

	public Transform firePoint;
	public GameObject theWave;
	public GameObject spikeParticle;
	public GameObject dmgInd;

	private Animator anim;
	private PowerupManager thePowerupManager;
	private ScoreManager theScoreManager;
	private AudioSource damageSound;
	void Start () {
		rgbd2D=GetComponent<Rigidbody2D>();
		anim = GetComponent<Animator> ();
		thePowerupManager = FindObjectOfType<PowerupManager> ();
		theScoreManager = FindObjectOfType<ScoreManager> ();
		damageSound = GameObject.Find ("DamageSound").GetComponent<AudioSource> ();
		jumpTimeCounter = jumpTime;
		moveSpeedStore = moveSpeed;
		stoppedJumping = true;
		controls = true;
		curHealth = maxHealth;
	}
	
	// Update is called once per frame
	void Update () {
		// Grounded when any collider on the whatIsGround layers overlaps the circle at
		// groundCheck.
		grounded = Physics2D.OverlapCircle (groundCheck.position, groundCheckRadius, whatIsGround);
		rgbd2D.velocity = new Vector2(moveSpeed,rgbd2D.velocity.y);

		if (Input.GetKeyDown (KeyCode.Space) || Input.GetKeyDown (KeyCode.Return)) {
			if (grounded) {
				rgbd2D.velocity = new Vector2 (rgbd2D.velocity.x, jumpForce);
				stoppedJumping = false;
			}
			// The air jump refills jumpTimeCounter, so it can be held as long as a ground jump.
			// canDoubleJump only comes back on landing.
			if (!grounded && canDoubleJump) {
				rgbd2D.velocity = new Vector2 (rgbd2D.velocity.x, jumpForce);
				jumpTimeCounter = jumpTime;
				stoppedJumping = false;
				canDoubleJump = false;
			}
		}
		if (Input.GetKey (KeyCode.Space) || Input.GetKey (KeyCode.Return)) {
			
			// Holding keeps the upward velocity at jumpForce until jumpTime seconds of holding are
			// used up. Releasing early zeroes the counter, which gives a shorter jump.
			if (!stoppedJumping && jumpTimeCounter > 0) {
				rgbd2D.velocity = new Vector2 (rgbd2D.velocity.x, jumpForce);
				jumpTimeCounter -= Time.deltaTime;
			}
		}

		if(Input.GetKeyUp(KeyCode.Space) ||Input.GetKeyUp(KeyCode.Return)){
			jumpTimeCounter = 0;
			stoppedJumping = true;
		}

		// This runs after the input handling, so the counter is refilled on every frame spent
		// grounded.
		if (grounded) {
			jumpTimeCounter = jumpTime;
			canDoubleJump = true;
		}

		if (curHealth > maxHealth) {
			curHealth = maxHealth;
		}

		// Die runs again on every frame while health stays at or below zero.
		if (curHealth <= 0) {
			Die ();
		}
		anim.SetFloat ("Speed", rgbd2D.velocity.x);
		anim.SetBool ("Grounded", grounded);
	}

	public void Die(){
		theGameManager.RestartGame ();
		moveSpeed = 0f;
	}

	/// <summary>
	/// Health may go negative, since Update only caps the upper end.
	/// </summary>
	public void TheDamage(int dmg){
		curHealth -= dmg;
		damageSound.Play ();
		dmgInd.gameObject.GetComponent<Animation> ().Play ("DmgInd");
	}

	void OnCollisionEnter2D(Collision2D other){
		if (other.gameObject.tag == "killbox") {
			theGameManager.RestartGame ();
			moveSpeed = moveSpeedStore;
			thePowerupManager.powerupActive = false;
			thePowerupManager.theShield = false;
			curHealth = 0;
		}
	}

	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.tag == "Trap") {
			if (thePowerupManager.theShield) {
				Instantiate (spikeParticle, other.gameObject.transform.position, other.gameObject.transform.rotation);
				other.gameObject.SetActive (false);
				scoreToGive = 30;
				damageSound.Stop ();
				theScoreManager.AddScore (scoreToGive);
			} else {
				TheDamage (1);
			}
		}

		// Without a shield, a monster contact does nothing here. With one, TheDamage(0) leaves
		// health unchanged, the sound and indicator it starts are stopped at once, and the
		// indicator image is made fully transparent.
		if (other.gameObject.tag == "Monster") {
			if (thePowerupManager.theShield) {
				Instantiate (spikeParticle, other.gameObject.transform.position, other.gameObject.transform.rotation);
				other.gameObject.SetActive (false);
				TheDamage (0);
				scoreToGive = 50;
				damageSound.Stop ();
				dmgInd.gameObject.GetComponent<Animation> ().Stop ("DmgInd");
				dmgInd.gameObject.GetComponent<UnityEngine.UI.Image> ().color = new Color (1f, 1f, 1f, 0f);
				theScoreManager.AddScore (scoreToGive);
			}
		}

		if (other.gameObject.tag == "AlienAttack") {
			if (thePowerupManager.theShield) {
				other.gameObject.SetActive (false);
				TheDamage (0);
				damageSound.Stop ();
				dmgInd.gameObject.GetComponent<Animation> ().Stop ("DmgInd");
			}
		}
		if (other.gameObject.tag == "Boss") {
			if (thePowerupManager.theShield) {
				TheDamage (0);
				damageSound.Stop ();
				dmgInd.gameObject.GetComponent<Animation> ().Stop ("DmgInd");
			}
		}
	}
	/// <summary>
	/// Button versions of the keyboard jump. Unlike the keyboard path, they do nothing while
	/// controls is false.
	/// </summary>
	public void JumpDown(){
		if (controls) {
				if (grounded) {
					rgbd2D.velocity = new Vector2 (rgbd2D.velocity.x, jumpForce);
					stoppedJumping = false;
				}
				if (!grounded && canDoubleJump) {
					rgbd2D.velocity = new Vector2 (rgbd2D.velocity.x, jumpForce);
					jumpTimeCounter = jumpTime;
					stoppedJumping = false;
					canDoubleJump = false;
				}
			}
	}
	public void JumpStay(){
		if (controls) {
			if (!stoppedJumping && jumpTimeCounter > 0) {
				rgbd2D.velocity = new Vector2 (rgbd2D.velocity.x, jumpForce);
				jumpTimeCounter -= Time.deltaTime;
			}
		}
	}
	public void JumpUp(){
		if (controls) {
			jumpTimeCounter = 0;
			stoppedJumping = true;
		}
	}
}
