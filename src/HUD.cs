/*
 * Draws the health heart, the active powerup icon and a draining duration bar each frame. Sprites
 * are picked by index from the player's health and PowerupManager.crateSelector. Durations come
 * from saved preferences, and FillAmountReset refills both timers and the bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUD : MonoBehaviour
{
	public Sprite[] heartSprites;
	public Image heartUI;

	float timeLeftDmg;
	float timeLeftIce;
	public float currentAmountDmg;
	public float currentAmountIce;

	public int powerupCounter;
	public Sprite[] pwrupIcons;
	public Image powerupUI;
	public Sprite[] durBarInd;
	public Image durBarUI;

	public PlayerController player;
	PowerupManager thePowerupManager;

	void Start()
	{
		player = FindObjectOfType<PlayerController>();
		thePowerupManager = FindObjectOfType<PowerupManager>();

		currentAmountDmg = PlayerPrefs.GetFloat("DmgDur");
		currentAmountIce = PlayerPrefs.GetFloat("IceDur");
		timeLeftDmg = currentAmountDmg;
		timeLeftIce = currentAmountIce;
	}


	void Update()
	{
		// curHealth and powerupCounter index the arrays directly, so both must stay within each
		// array's length. powerupCounter is set further down, so an icon change shows one frame
		// later.
		heartUI.sprite = heartSprites[player.curHealth];
		powerupUI.sprite = pwrupIcons[powerupCounter];
		durBarUI.sprite = durBarInd[powerupCounter];

		if (thePowerupManager.crateSelector == 1)
		{
			powerupCounter = 1;

			if (timeLeftDmg > 0f)
			{
				timeLeftDmg -= Time.deltaTime;
				// The bar shows the fraction left: a 5-second duration 2 seconds in gives 0.6.
				// With a saved duration of 0 the timer starts at 0 and this branch never runs.
				durBarUI.GetComponent<Image>().fillAmount = timeLeftDmg / currentAmountDmg;
			}
		}
		else if (thePowerupManager.crateSelector == 2)
		{
			powerupCounter = 2;

			if (timeLeftIce > 0f)
			{
				timeLeftIce -= Time.deltaTime;
				durBarUI.GetComponent<Image>().fillAmount = timeLeftIce / currentAmountIce;
			}
		}
		else
		{
			powerupCounter = 0;
			durBarUI.GetComponent<Image>().fillAmount = 1f;
		}
	}


	public void FillAmountReset()
	{
		timeLeftDmg = currentAmountDmg;
		timeLeftIce = currentAmountIce;
		durBarUI.GetComponent<Image>().fillAmount = 1f;
	}
}
