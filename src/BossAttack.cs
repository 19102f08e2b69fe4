/*
 * Runs a boss's attack cycle as countdown timers, with behaviour chosen by bossID. While
 * startAttack is set, a burst lasts stopAttackTimer seconds and is followed by a cooldown of
 * attackTimer seconds, after which the next burst starts. The starting values of all three timers
 * are saved in Start and restored at the end of each burst. Boss 1 spawns enemyShoot at
 * launchPoint every attackPerSecond seconds. Bosses 2 and 3 instead set flags on the parent
 * BossController, which moves or animates the boss, and boss 3 fires through Boss3Attack.
 */
using UnityEngine;

public class BossAttack : MonoBehaviour {

    public int bossID;

    public bool startAttack, startDamage;
    /// <summary>
    /// attackTrigger marks the burst phase and attackCooldown the wait between bursts. Start sets
    /// attackTrigger, so the first burst begins without a cooldown.
    /// </summary>
    public bool attackTrigger, attackCooldown;

    /// <summary>
    /// The inspector values are the cycle lengths in seconds. They are counted down at runtime and
    /// reset from the private Store copies.
    /// </summary>
    public float stopAttackTimer, attackPerSecond, attackTimer;
    private float attackTimerStore, attackPerSecondStore, stopAttackTimerStore;
    public Transform launchPoint;

    public GameObject enemyShoot;
    private BossController theBossControl;
	// Use this for initialization
	void Start () {
        attackTrigger = true;
        // Saved before any countdown, so each reset restores the inspector values.
        attackPerSecondStore = attackPerSecond;
        attackTimerStore = attackTimer;
        stopAttackTimerStore = stopAttackTimer;
        // Searches this object and its parents. The boss 2 and boss 3 branches write to this
        // controller every frame, so one must exist for those bosses.
        theBossControl = GetComponentInParent<BossController>();
	}
	
	// Update is called once per frame
	void Update () {
        if(bossID == 1)
        {
            if (startAttack)
            {
                //attack range before it trigger stops attacking
                attackTimer -= Time.deltaTime;
                //once cooldown is trigger this will reset the attack range trigger
                if (attackCooldown && attackTimer < 0)
                {
                    // attackTimer also falls during a burst, but it only matters while
                    // attackCooldown is set. Because it is reset when the burst ends, the cooldown
                    // lasts its stored value. For example, a stored 3 starts the next burst about
                    // 3 seconds after the last one ends.
                    attackTrigger = true;
                    attackCooldown = false;
                }
                //once trigger is true it will start attacking and reduce the interval timer
                if (attackTrigger)
                {
                    attackPerSecond -= Time.deltaTime;
                    stopAttackTimer -= Time.deltaTime;
                    //when interval timer hits zero it will spawn enemy bullets then resets itself
                    if (attackPerSecond < 0)
                    {
                        // The bullet is parented to launchPoint, so it moves with the boss until
                        // BossShootControl.Attack clears the parent.
                        GameObject theBullet = Instantiate(enemyShoot, launchPoint.position, launchPoint.rotation);
                        theBullet.transform.parent = launchPoint.transform;
                        // Example: with attackPerSecond stored as 0.5 and stopAttackTimer as 2,
                        // about four bullets fire in one burst.
                        attackPerSecond = attackPerSecondStore;
                    }
                    //this will reset the trigger to false and counts down the cooldown until it resets again
                    if (stopAttackTimer < 0)
                    {
                        attackTrigger = false;
                        attackCooldown = true;
                        // All three timers return to their stored values together, so every cycle
                        // repeats the first.
                        attackTimer = attackTimerStore;
                        attackPerSecond = attackPerSecondStore;
                        stopAttackTimer = stopAttackTimerStore;
                    }

                }
            }
        }
        else if(bossID == 2)
        {
            //attack range before it trigger stops attacking
            if (startAttack)
            {
                attackTimer -= Time.deltaTime;
                //once cooldown is trigger this will reset the attack range trigger
                if (attackCooldown && attackTimer < 0)
                {
                    attackTrigger = true;
                    attackCooldown = false;
                    // Re-arming checker lets BossController detect the arrival at spinPoint again
                    // in this new burst.
                    theBossControl.checker = true;
                }
                //once trigger is true it will start attacking and reduce the interval timer
                if (attackTrigger)
                {
                    attackPerSecond -= Time.deltaTime;
                    stopAttackTimer -= Time.deltaTime;
                    // start is set every frame of the burst and cleared at once if checker is
                    // false. The boss therefore only heads to spinPoint until it has arrived once
                    // in this burst.
                    theBossControl.start = true;
                    if (theBossControl.checker == false)
                    {
                        theBossControl.start = false;
                    }
                    //when interval timer hits zero it will spawn enemy bullets then resets itself
                    if (attackPerSecond < 0)
                    {
                        // For boss 2 this interval only gates the forward move. attackPerSecond is
                        // not reset until the burst ends, so startMoveF stays true for the rest of
                        // the burst.
                        theBossControl.startMoveF = true;
                    }
                    //this will reset the trigger to false and counts down the cooldown until it resets again
                    if (stopAttackTimer < 0)
                    {
                        attackTrigger = false;
                        attackCooldown = true;
                        // Clearing startMoveF stops BossController from driving the horizontal
                        // velocity.
                        theBossControl.startMoveF = false;
                        attackTimer = attackTimerStore;
                        attackPerSecond = attackPerSecondStore;
                        stopAttackTimer = stopAttackTimerStore;
                    }

                }
            }
        }
        else if(bossID == 3)
        {
            if (startAttack)
            {
                //attack range before it trigger stops attacking
                attackTimer -= Time.deltaTime;
                //once cooldown is trigger this will reset the attack range trigger
                if (attackCooldown && attackTimer < 0)
                {
                    attackTrigger = true;
                    attackCooldown = false;
                }
                //once trigger is true it will start attacking and reduce the interval timer
                if (attackTrigger)
                {
                    attackPerSecond -= Time.deltaTime;
                    stopAttackTimer -= Time.deltaTime;
                    // Boss 3 holds the Attack animator bool true for the whole burst.
                    // attackPerSecond is counted down but not read in this branch.
                    theBossControl.attack = true;
                    //this will reset the trigger to false and counts down the cooldown until it resets again
                    if (stopAttackTimer < 0)
                    {
                        attackTrigger = false;
                        attackCooldown = true;
                        theBossControl.attack = false;
                        attackTimer = attackTimerStore;
                        attackPerSecond = attackPerSecondStore;
                        stopAttackTimer = stopAttackTimerStore;
                    }

                }
            }
        }
	}

    /// <summary>
    /// Fires one projectile the same way boss 1 does. It is reached through BossController.Attack
    /// rather than from Update.
    /// </summary>
    public void Boss3Attack()
    {
        GameObject theBullet = Instantiate(enemyShoot, launchPoint.position, launchPoint.rotation);
        theBullet.transform.parent = launchPoint.transform;
    }
}
