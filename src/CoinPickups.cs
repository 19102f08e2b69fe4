/*
 * Handles a coin's trigger contacts. A Player or Shield contact adds coinToGive to CoinManager,
 * hides the coin and restarts the shared sound on the object named CoinSound. On stage 2 it also
 * increments GameManager.coinGet. Contact with a boss projectile hides the coin, and a powerup or
 * monster hides the coin's group half the time.
 */
using UnityEngine;

public class CoinPickups : MonoBehaviour {

    public int coinToGive;
    private CoinManager theCoinManager;
    private GameManager theGameManager;
    private AudioSource coinSound;
	// Use this for initialization
	void Start () {
        theCoinManager = FindObjectOfType<CoinManager>();
        theGameManager = FindObjectOfType<GameManager>();
        coinSound = GameObject.Find("CoinSound").GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag == "Player" || other.gameObject.tag == "Shield")
        {
            // StageNumber is read from PlayerPrefs on every pickup. Only stage 2 also counts the
            // pickup on GameManager.
            if(PlayerPrefs.GetInt("StageNumber") == 2)
            {
                theCoinManager.AddCoin(coinToGive);
                theGameManager.coinGet++;
                
                gameObject.SetActive(false);
                // Stopping before replaying restarts the clip, so each of several quick pickups
                // gets a fresh sound.
                if (coinSound.isPlaying)
                {
                    coinSound.Stop();
                    coinSound.Play();
                }
                else
                {
                    coinSound.Play();
                }
            }
            else
            {
                theCoinManager.AddCoin(coinToGive);
                gameObject.SetActive(false);
                if (coinSound.isPlaying)
                {
                    coinSound.Stop();
                    coinSound.Play();
                }
                else
                {
                    coinSound.Play();
                }

            }
            
            
        }
        if (other.gameObject.tag == "Monster/BossProjectiles")
        {
            gameObject.SetActive(false);
        }
        if(other.gameObject.tag == "Powerup")
        {
            if(Random.Range(0,100f)< 50f)
            {
                // Hides the whole group through the parent CoinFix. Re-enabling that CoinFix
                // brings its coins back.
                gameObject.GetComponentInParent<CoinFix>().gameObject.SetActive(false);
            }
        }
        if (other.gameObject.tag == "Monster")
        {
            if(Random.Range(0,100f)<50f)
            {
                // Uses the same 50 percent roll, but hides the coin's direct parent.
                transform.parent.gameObject.SetActive(false);
            }
            
        }
    }
}
