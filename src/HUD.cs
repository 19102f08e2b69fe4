using UnityEngine;
using UnityEngine.UI;

public class HUD : MonoBehaviour
{
	public Sprite[] heartSprites;
	public Image heartUI;

	float speedDmg;
	float speedIce;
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
		speedDmg = currentAmountDmg;
		speedIce = currentAmountIce;
	}


	void Update()
	{
		heartUI.sprite = heartSprites[player.curHealth];
		powerupUI.sprite = pwrupIcons[powerupCounter];
		durBarUI.sprite = durBarInd[powerupCounter];

		if (thePowerupManager.crateSelector == 1)
		{
			powerupCounter = 1;

			if (speedDmg > 0f)
			{
				speedDmg -= Time.deltaTime;
				durBarUI.GetComponent<Image>().fillAmount = speedDmg / currentAmountDmg;
			}
		}
		else if (thePowerupManager.crateSelector == 2)
		{
			powerupCounter = 2;

			if (speedIce > 0f)
			{
				speedIce -= Time.deltaTime;
				durBarUI.GetComponent<Image>().fillAmount = speedIce / currentAmountIce;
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
		speedDmg = currentAmountDmg;
		speedIce = currentAmountIce;
		durBarUI.GetComponent<Image>().fillAmount = 1f;
	}
}
