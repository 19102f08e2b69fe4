/*
 * Drives a monster's attack cycle with timers. attackTimer counts a cooldown phase, then an attack
 * phase lasts stopAttackTimer, and attackPerSecond sets the gap between shots. Start stores the
 * starting values, and they are restored when each phase ends. enemyID 1 fires projectiles and 2
 * also drives the animator's Attack flag. 3 only raises that flag, leaving the shot to
 * ReleaseAttack and the reset to StopAttack, both reached through MonstersGlobal.
 */
using UnityEngine;

public class MonstersGlobalAtk : MonoBehaviour
{
	public int enemyID;

	public bool attackTrigger;
	public bool attackCooldown;
	public bool attack;

	public float shootX;
	public float shootY;

	public float stopAttackTimer;
	float stopAttackTimerStore;

	public float attackPerSecond; float attackPerSecondStore;
	public float attackTimer; float attackTimerStore;

	public Transform launchPoint;
	public GameObject enemyShoot;
	Animator anim;

	void Start()
	{
		// Starting with attackTrigger set makes the first attack phase begin at once instead of
		// after a cooldown.
		attackTrigger = true;
		attackPerSecondStore = attackPerSecond;
		attackTimerStore = attackTimer;
		stopAttackTimerStore = stopAttackTimer;
		anim = GetComponentInParent<Animator>();
	}


	void Update()
	{
		if (enemyID == 1)
		{
			// attackTimer keeps counting during the attack phase but is refilled when the phase
			// ends, so the cooldown runs from that point.
			attackTimer -= Time.deltaTime;
			if (attackCooldown && attackTimer < 0)
			{
				attackTrigger = true;
				attackCooldown = false;
			}

			if (attackTrigger)
			{
				attackPerSecond -= Time.deltaTime;
				stopAttackTimer -= Time.deltaTime;
				attack = true;

				if (attackPerSecond < 0)
				{
					// Speeds are written to the prefab's component before Instantiate so the clone
					// copies them. The clone is parented to launchPoint until MonstersShootControl
					// detaches it in its Update.
					enemyShoot.GetComponent<MonstersShootControl>().speedX = shootX;
					enemyShoot.GetComponent<MonstersShootControl>().speedY = shootY;
					GameObject theMonsterShoot = Instantiate(enemyShoot, launchPoint.position, launchPoint.rotation);
					theMonsterShoot.transform.parent = launchPoint.transform;
					// Resetting to the stored value drops any overshoot; an interval of 0.5 in a
					// 2-second phase gives about one shot every half second.
					attackPerSecond = attackPerSecondStore;
				}

				//After a certain amount of time, disable and reset values
				if (stopAttackTimer < 0)
				{
					attackTrigger = false;
					attack = false;
					attackCooldown = true;
					attackTimer = attackTimerStore;
					attackPerSecond = attackPerSecondStore;
					stopAttackTimer = stopAttackTimerStore;
				}
			}
		}


		if (enemyID == 2)
		{
			attackTimer -= Time.deltaTime;
			if (attackCooldown && attackTimer < 0)
			{
				attackTrigger = true;
				attackCooldown = false;
			}
			if (attackTrigger)
			{
				attackPerSecond -= Time.deltaTime;
				stopAttackTimer -= Time.deltaTime;
				attack = true;

				if (attackPerSecond < 0)
				{
					enemyShoot.GetComponent<MonstersShootControl>().speedX = shootX;
					enemyShoot.GetComponent<MonstersShootControl>().speedY = shootY;
					GameObject theMonsterShoot = Instantiate(enemyShoot, launchPoint.position, launchPoint.rotation);
					theMonsterShoot.transform.parent = launchPoint.transform;
					attackPerSecond = attackPerSecondStore;
				}
				//After a certain amount of time, disable and reset values
				if (stopAttackTimer < 0)
				{
					attackTrigger = false;
					attack = false;
					attackCooldown = true;
					attackTimer = attackTimerStore;
					attackPerSecond = attackPerSecondStore;
					stopAttackTimer = stopAttackTimerStore;
				}
			}
			anim.SetBool("Attack", attack);
		}


		//StateMac behavior
		if (enemyID == 3)
		{
			attackTimer -= Time.deltaTime;
			if (attackCooldown && attackTimer < 0)
			{
				attackTrigger = true;
				attackCooldown = false;
			}

			if (attackTrigger)
			{
				attackPerSecond -= Time.deltaTime;
				stopAttackTimer -= Time.deltaTime;

				// Once the interval passes, attack stays true even after the phase ends, until
				// StopAttack clears it.
				if (attackPerSecond < 0)
					attack = true;

				//After a certain amount of time, disable and reset values
				if (stopAttackTimer < 0)
				{
					attackTrigger = false;
					attackCooldown = true;
					attackTimer = attackTimerStore;
					attackPerSecond = attackPerSecondStore;
					stopAttackTimer = stopAttackTimerStore;
				}
			}
			anim.SetBool("Attack", attack);
		}
	}


	//Wooden Boat behavior
	public void ReleaseAttack()
	{
		enemyShoot.GetComponent<MonstersShootControl>().speedX = shootX;
		enemyShoot.GetComponent<MonstersShootControl>().speedY = shootY;
		GameObject theMonsterShoot = Instantiate(enemyShoot, launchPoint.position, launchPoint.rotation);
		theMonsterShoot.transform.parent = launchPoint.transform;
		attackPerSecond = attackPerSecondStore;
	}


	//A delay function for "Boss"
	public void StopAttack()
	{
		attack = false;
	}
}
