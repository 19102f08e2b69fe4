/*
 * Counts a timer down each frame and stages a boss entrance as it falls. At 10 seconds or less it
 * zeroes the PlatformGenerator spawn thresholds, at 5 or less it shows the warning and plays the
 * light animation, and at 0 it stops counting and slides the boss toward bossPos. On arrival the
 * BossAttack with ID 1, 2 or 3 starts attacking, the moving platform is started or stopped, and
 * this object deactivates itself, which ends its Update calls.
 */
using UnityEngine;

public class StageTimer : MonoBehaviour
{
	public float timer;
	public float bossMoveSpeed;
	public bool countDown;
	private bool startMove;

	public Transform bossPos;
	public GameObject warningBoss;
	public GameObject theLight;
	public GameObject BossFix;

	private PlatformGenerator thePlatGen;
	private BossController theBossControl;
	private MovingPlatform theMovingPlat;
	private BossAttack[] theBossAtk;
	// Start is called before the first frame update
	void Start()
	{
		thePlatGen = FindObjectOfType<PlatformGenerator>();
		theBossControl = FindObjectOfType<BossController>();
		theBossAtk = FindObjectsOfType<BossAttack>();
		theMovingPlat = GameObject.FindGameObjectWithTag("Holder").GetComponent<MovingPlatform>();
		countDown = true;
	}

	// Update is called once per frame
	void Update()
	{
		if(countDown == true)
		{
			timer -= Time.deltaTime;
			
		}
		// These threshold checks are not exclusive and repeat every frame. Once the timer reaches
		// 0, the 10 and 5 second blocks still run, but the zero block comes after them, so the
		// warning ends switched off and the animation stopped.
		if (timer <= 10)
		{
			thePlatGen.randomMonsterThreshold = 0;
			thePlatGen.flyingAlienThreshold = 0;
			thePlatGen.rollerThreshold = 0;
			thePlatGen.walkerThreshold = 0;
			thePlatGen.randomSpikeThreshold = 0;
		}
		if (timer <= 5)
		{
			warningBoss.SetActive(true);
			theLight.GetComponent<Animation>().Play("Warning_Light");
		}
		if(timer <= 0)
		{
			warningBoss.SetActive(false);
			theLight.GetComponent<Animation>().Stop();
			countDown = false;

			startMove = true;
		}
		if (startMove == true)
		{
			theBossControl.transform.position = Vector3.
			MoveTowards(theBossControl.transform.position, bossPos.position, bossMoveSpeed * Time.deltaTime);
		}
		// MoveTowards never overshoots its target, so the boss ends exactly on bossPos and this
		// equality check can succeed.
		if (theBossControl.transform.position == bossPos.position)
		{
			for (int i = 0; i < theBossAtk.Length; i++)
			{
				if (theBossAtk[i].bossID == 1)
				{
					startMove = false;
					theBossAtk[i].startAttack = true;
					theMovingPlat.startMoving = true;
					gameObject.SetActive(false);
				}
				else if (theBossAtk[i].bossID == 2)
				{
					startMove = false;
					BossFix.SetActive(true);
					theBossAtk[i].startAttack = true;
					theBossControl.GetComponent<Rigidbody2D>().isKinematic = false;
					theMovingPlat.startMoving = false;
					gameObject.SetActive(false);
				}
				else if (theBossAtk[i].bossID == 3)
				{
					startMove = false;
					theBossAtk[i].startAttack = true;
					theBossControl.GetComponent<Rigidbody2D>().isKinematic = false;
					theMovingPlat.startMoving = false;
					gameObject.SetActive(false);
				}
			}
		}
	}
}
