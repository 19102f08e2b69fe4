/*
 * Moves and expires a boss projectile. The bossID of the first BossAttack found in the scene picks
 * the mode. For boss 1 the projectile stays parented to the launch point and plays its charge
 * animation until Attack detaches it and it starts moving. For other bosses it moves from its
 * first frame. In every mode it is destroyed when destroyTimer runs out or on any trigger contact,
 * and it damages the player if that contact is tagged Player.
 */
using UnityEngine;

public class BossShootControl : MonoBehaviour {

    public float speed;
    public int scoreToGive;
    public int playerDmg;
    public bool attack,attackCharge;

    public GameObject fireParticle, spikeParticle;
    public float destroyTimer;
    private Animator anim;
    private Rigidbody2D rgbd2D;
    private PlayerController thePlayer;
    private BossAttack theBossAtk;
    
    // Use this for initialization
    void Start () {
        rgbd2D = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        thePlayer = FindObjectOfType<PlayerController>();
        theBossAtk = FindObjectOfType<BossAttack>();
        attackCharge = true;
    }
	
	// Update is called once per frame
	void Update () {

        // Counts from spawn in both modes, so for boss 1 the charge time uses up part of the
        // lifetime.
        destroyTimer -= Time.deltaTime;

        //Boss 1 Projectile
        if(theBossAtk.bossID == 1)
        {
            //destroys itself when the timer hit zero/ this is to ensure no more bullet in the scene to avoid bugs
            if (attack)
            {
                // Only x velocity is set, so the sign of speed decides the direction.
                rgbd2D.velocity = new Vector2(speed, rgbd2D.velocity.y);
            }

            if(destroyTimer < 0)
            {
                Destroy(gameObject);
            }

            //timer for the charge before it starts projecting
            anim.SetBool("Attack", attack);
            anim.SetBool("AttackCharge", attackCharge);
        }
        //All other boss
        else if (theBossAtk.bossID != 1)
        {
            rgbd2D.velocity = new Vector2(speed, rgbd2D.velocity.y);

            if (destroyTimer < 0)
            {
                Destroy(gameObject);
            }
        }

    }
    //to take it off the boss and move on a horizontal line
    public void Attack()
    {
        attack = true;
        // Clearing the parent frees the projectile from launchPoint's movement.
        gameObject.transform.parent = null;
    }

    //Damage player and instantiates a particle effect. Cause it destroys itself it wont repeat itself
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            thePlayer.TheDamage(playerDmg);
        }
        // Runs on any trigger overlap, not only the player, so any trigger stops the projectile.
        Instantiate(fireParticle, transform.position, transform.rotation);
        Destroy(this.gameObject);
    }
}
