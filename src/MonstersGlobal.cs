/*
 * Gives a monster health, contact damage and death handling, and forwards attack calls to the
 * MonstersGlobalAtk on a child. MonsterDmg only lowers curHealth, and Update notices zero or less
 * on the next frame. Death counts the kill for the current stage, resets health and deactivates
 * the object, so a reused monster starts at full health.
 */
using UnityEngine;

public class MonstersGlobal : MonoBehaviour
{
	PlayerController thePlayer;
	GameManager theGameManager;
	BoxCollider2D theCollider;
	Rigidbody2D rgbd2D;
	public int enemyID;
	public int flyID;

	public int curHealth;
	public int maxHealth;
	public float moveSpeed, rotationSpeed;
	public float jumpForce;

	int stageNum;

	MonstersGlobalAtk theMonsterAtk;

	void Start()
	{
		thePlayer = FindObjectOfType<PlayerController>();
		theGameManager = FindObjectOfType<GameManager>();
		rgbd2D = GetComponent<Rigidbody2D>();
		theMonsterAtk = GetComponentInChildren<MonstersGlobalAtk>();
		stageNum = PlayerPrefs.GetInt("StageNumber");
		curHealth = maxHealth;
	}


	void Update()
	{
		if (curHealth <= 0)
			Death();

		//Saw specific physics
		if (enemyID == 2)
		{
			// enemyID 2 overrides horizontal velocity and spin every frame and leaves vertical
			// velocity to gravity.
			rgbd2D.velocity = new Vector2(moveSpeed, rgbd2D.velocity.y);
			rgbd2D.angularVelocity = rotationSpeed;
		}
	}


	//StarRank
	public void Death()
	{
		// Stage 1 counts every monster, while stages 3 and 4 count only flyID 1 and 2
		// respectively.
		if (stageNum == 1)
		{
			theGameManager.monsterKilled++;
			curHealth = maxHealth;
			gameObject.SetActive(false);
		}
		else if (stageNum == 3 && flyID == 1)
		{
			theGameManager.flyKilled++;
			curHealth = maxHealth;
			gameObject.SetActive(false);
		}
		else if (stageNum == 4 && flyID == 2)
		{
			theGameManager.ufoKilled++;
			curHealth = maxHealth;
			gameObject.SetActive(false);
		}
		else
		{
			curHealth = maxHealth;
			gameObject.SetActive(false);
		}
	}


	public void MonsterDmg(int dmg)
	{
		curHealth -= dmg;
	}


	private void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.tag == "Player")
		{
			thePlayer.TheDamage(1);
		}
		if (other.gameObject.CompareTag("Trap"))
		{
			other.gameObject.SetActive(false);
		}
	}


	public void AttackTrigger()
	{
		theMonsterAtk.ReleaseAttack();
	}


	public void StopAttackTrigger()
	{
		theMonsterAtk.StopAttack();
	}


	//Wooden Boat specific use
	void OnEnable()
	{
		// OnEnable runs before Start, so on the first activation stageNum is still 0 and nothing
		// happens. On later re-enables this restores gravity and a solid collider.
		if (stageNum == 1 && enemyID == 2)
		{
			rgbd2D.gravityScale = 1f;
			GetComponent<BoxCollider2D>().isTrigger = false;
		}
	}
}
