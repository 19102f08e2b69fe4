/*
 * A fired projectile that moves at a fixed horizontal speed while spinning. It damages the
 * monsters and boss it hits, awards score, and destroys itself on its first trigger contact or
 * when destroyTimer runs out.
 */
using UnityEngine;

public class ShootController : MonoBehaviour {

	public int bombId;
	public float speed;
	public int scoreToGive;
	public int monsterDmg;
	public int bossDamage;

	public Rigidbody2D rgbd2D;
	private ScoreManager theScoreManager;
	public PlayerController player;

	public GameObject fireParticle;
	public GameObject spikeParticle;
	public float destroyTimer;
	public float rotationSpeed;
	// Use this for initialization
	void Start () {
		rgbd2D = GetComponent<Rigidbody2D>();
		player = FindObjectOfType<PlayerController> ();
		theScoreManager = FindObjectOfType<ScoreManager> ();
		// bombId 1 to 3 takes the damage from PlayerPrefs. Any other value keeps the values set in
		// the Inspector.
		if (bombId == 1) {
			monsterDmg = PlayerPrefs.GetInt ("DefaultAtk");
			bossDamage = PlayerPrefs.GetInt ("DefaultAtk");
		} else if (bombId == 2) {
			monsterDmg = PlayerPrefs.GetInt ("DmgAtk");
			bossDamage = PlayerPrefs.GetInt ("DmgAtk");
		} else if (bombId == 3) {
			monsterDmg = PlayerPrefs.GetInt ("IceAtk");
			bossDamage = PlayerPrefs.GetInt ("IceAtk");
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Only the horizontal velocity is forced, so gravity still acts on y.
		rgbd2D.velocity = new Vector2(speed,rgbd2D.velocity.y);
		rgbd2D.angularVelocity = rotationSpeed;
		destroyTimer -= Time.deltaTime;
		if (destroyTimer < 0) {
			Destroy (this.gameObject);
		}
	}

	void OnTriggerEnter2D(Collider2D other){
		if (other.tag == "KillSpikes") {
			other.gameObject.SetActive (false);
			scoreToGive = 30;
			theScoreManager.AddScore (scoreToGive);
		}
		if (other.tag == "Monster") {
			// Monsters must carry a MonstersGlobal component, and the boss a BossController.
			other.gameObject.GetComponent<MonstersGlobal> ().MonsterDmg(monsterDmg);
			scoreToGive = 50;
			theScoreManager.AddScore (scoreToGive);
		}

		if (other.tag == "Boss") {
			scoreToGive = 50;
			other.gameObject.GetComponent<BossController> ().BossDamage (bossDamage);
			theScoreManager.AddScore (scoreToGive);
		}

		// These run for every trigger, tagged or not, so the projectile never passes through
		// anything.
		Instantiate (fireParticle, transform.position, transform.rotation);
		Destroy (this.gameObject);
	}
}
