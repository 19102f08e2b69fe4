/*
 * Moves a projectile at a velocity reapplied every frame. It is destroyed when destroyTimer runs
 * out or when it touches any trigger, which also spawns fireParticle.
 */
using UnityEngine;

public class MonstersShootControl : MonoBehaviour
{
	public float speedX, speedY;
	public int scoreToGive;
	public int playerDmg;
	public GameObject fireParticle;
	public GameObject spikeParticle;
	public float destroyTimer;

	Rigidbody2D rgbd2D;
	PlayerController thePlayer;

	void Start()
	{
		rgbd2D = GetComponent<Rigidbody2D>();
		thePlayer = FindObjectOfType<PlayerController>();
	}


	void Update()
	{
		destroyTimer -= Time.deltaTime;
		rgbd2D.velocity = new Vector2(speedX, speedY);
		// Detaches from the launch point so the shot stops following the shooter.
		gameObject.transform.parent = null;

		if (destroyTimer < 0)
			Destroy(gameObject);
	}


	private void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.tag == "Player")
		{
			thePlayer.TheDamage(playerDmg);
		}

		Instantiate(fireParticle, transform.position, transform.rotation);
		Destroy(gameObject);
	}
}
