/*
 * Holds a boss's health and movement. Update first checks for death. For boss 2 it then moves the
 * boss to spinPoint, spins it and drives it forward according to flags written by BossAttack; for
 * boss 3 it copies the attack flag into the animator. The boss deals one point of contact damage
 * and takes damage from objects tagged Shield, but only while BossAttack.startAttack is set. Die
 * hides the boss and its extra objects and tells the camera the stage is complete.
 */
using UnityEngine;

public class BossController : MonoBehaviour {

    public int curHealth;
    public int maxHealth;
    public int scoreToGive;
    private int counter;

    public float moveSpeed;
    private float moveSpeedStore;
    public float rotationSpeed;
    public bool start, checker;
    public bool startRoll, startMoveF;
    /// <summary>
    /// canDamage allows one contact hit on the player, and noDmg makes later Shield contacts deal
    /// zero damage. Both are reset whenever boss 2 heads back to spinPoint.
    /// </summary>
    private bool canDamage, noDmg;
    public bool attack;

    public GameObject theBossFix;
    public GameObject theBossGrnd;

    public Transform spinPoint;
    public Transform spinEndPoint;
    public Transform defaultPos;

    private CameraControl theCamera;
    private BossAttack theBossAtk;
    private Rigidbody2D rgbd2D;
    private PolygonCollider2D thePoly2D;
    private Animator anim;
	// Use this for initialization
	void Start () {
        curHealth = maxHealth;
        theBossAtk = GetComponentInChildren<BossAttack>();
        rgbd2D = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        thePoly2D = GetComponent<PolygonCollider2D>();
        theCamera = FindObjectOfType<CameraControl>();
        // BossFix can zero moveSpeed, and this stored copy restores it when a new roll starts.
        moveSpeedStore = moveSpeed;
        checker = true;
        canDamage = true;
	}
	
	// Update is called once per frame
	void Update () {
        //check if boss HP is 0
        if (curHealth <= 0)
        {
            // Die runs on any frame with health at or below zero. Deactivating the object stops
            // Update after the first call.
            Die();
        }
        //Boss 2 functions
        if(theBossAtk.bossID == 2)
        {
            //it will start moving towards spin point only when start is true
            if (start)
            {

                // Moves at a fixed 30 units per second. While moving, the body is kinematic, its
                // collider is a trigger and rotation is unfrozen for the roll.
                transform.position = Vector3.MoveTowards(transform.position, spinPoint.position, 30 * Time.deltaTime);
                rgbd2D.constraints = RigidbodyConstraints2D.None;
                rgbd2D.isKinematic = true;
                thePoly2D.isTrigger = true;
                canDamage = true;
                noDmg = false;
            }
            //once the boss reached the targeted position, it will start rolling at top right side of the screen.
            // the checker allows the boss to check only if once.
            //checker will stop if startAttack is false. StartAttack is a from "BossAttack" script.
            if (checker && transform.position == spinPoint.transform.position)
            {
                // The equality holds exactly because MoveTowards lands on the target once it is
                // within one step. Clearing checker makes this run once per burst, until
                // BossAttack re-arms it.
                startRoll = true;
                rotationSpeed = 2500;
                moveSpeed = moveSpeedStore;
                start = false;
                checker = false;
            }
            //start roll allows the boss to rotate
            if (startRoll)
            {
                // Reapplied every frame while startRoll is set. BossFix stops the spin by setting
                // rotationSpeed to 0.
                rgbd2D.angularVelocity = rotationSpeed;
            }

            if (startMoveF)
            {
                // Only x is driven; the vertical velocity from gravity is kept.
                rgbd2D.velocity = new Vector2(moveSpeed, rgbd2D.velocity.y);
            }
        }
        //Boss3 Functions
        if (theBossAtk.bossID == 3)
        {
            anim.SetBool("Attack",attack);
        }
	}

    public void BossDamage(int dmg)
    {
        //only takes damage when his attack cooldown is finished.
        if (theBossAtk.startAttack)
        {
            // Example: curHealth 20 and Shield hits of 5 leave 15 after the first hit, and the
            // fourth hit leads to Die on the next Update.
            curHealth -= dmg;
            // Uses a legacy Animation clip, so the object needs an Animation component as well as
            // the Animator.
            gameObject.GetComponent<Animation>().Play("Boss_Damage");
        }
    }

    public void Die()
    {
        if(theBossAtk.bossID == 2)
        {
            theBossFix.SetActive(false);
            theBossGrnd.SetActive(false);
        }
        else if (theBossAtk.bossID == 3)
        {
            theBossGrnd.SetActive(false);
        }
            // Runs for every boss ID. Bosses 2 and 3 hide their extra objects first.
            gameObject.SetActive(false);
            theCamera.StageComplete();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player" && canDamage)
        {
            other.gameObject.GetComponent<PlayerController>().TheDamage(1);
            // Cleared after one hit, so touching the boss again does no damage until boss 2's move
            // to spinPoint re-arms it.
            canDamage = false;
        }

        if(other.gameObject.tag == "Shield")
        {
           if (noDmg)
           {
               // Any further Shield contact in the same roll does no damage.
               BossDamage(0);
           }

           else
           {
               BossDamage(5);
               canDamage = false;
               noDmg = true;
           }
            
            
            
            
            
        }
    }

    public void Attack()
    {
        // Forwards to the child BossAttack's Boss3Attack.
        theBossAtk.Boss3Attack();
    }
}
