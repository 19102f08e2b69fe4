/*
 * Runs one stage's session. Start loads the stage number and the four saved bests, and Update
 * raises the best for the current stage whenever its live counter passes it; MonstersGlobal raises
 * the kill counters. On death, RestartGame freezes play and shows the death menu, and the Revive
 * coroutine brings the player back. StageClear must run before StageDone. StageClear saves the
 * best and fills rewardStar, and StageDone persists that rating with the coin total before loading
 * scene 2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
	public PlayerController thePlayer;
	public DeathMenu theDeathMenu;
	public CoinManager theCoinManager;
	public GameObject theClearedMenu;
	public Transform spawnPrefab;
	public float spawnDelay;

	/// <summary>
	/// Selects which of the four counter and best pairs is tracked and rated; values other than 1
	/// to 4 track none of them.
	/// </summary>
	int stageNum;
	public int monsterKilled; int mHighKilled;
	public int coinGet; int coinHighGet;
	public int flyKilled; int flyHighKilled;
	public int ufoKilled; int ufoHighKilled;
	/// <summary>
	/// Star rating per stage at indices 0 to 3, so the array needs at least four entries;
	/// StageClear fills it and StageDone reads it.
	/// </summary>
	public int[] rewardStar;

	StageTimer theStageTimer;
	PauseMenu thePauseMenu;
	PowerupManager thePowerupManager;
	/// <summary>
	/// Passed to PowerupManager.ActivateShieldPowerup on revive, giving a seven-second shield.
	/// </summary>
	bool shield = true;
	float shieldLength = 7f;


	void Start()
	{
		stageNum = PlayerPrefs.GetInt("StageNumber");
		mHighKilled = PlayerPrefs.GetInt("S1M");
		coinHighGet = PlayerPrefs.GetInt("S2M");
		flyHighKilled = PlayerPrefs.GetInt("S3M");
		ufoHighKilled = PlayerPrefs.GetInt("S4M");
		theStageTimer = FindObjectOfType<StageTimer>();
		thePauseMenu = FindObjectOfType<PauseMenu>();
		thePowerupManager = FindObjectOfType<PowerupManager>();
	}


	void Update()
	{
		// Bests live only in memory here and only StageClear writes them back, so a stage left
		// without clearing keeps the old stored best.
		if (stageNum == 1 && monsterKilled > mHighKilled)
			mHighKilled = monsterKilled;
		if (stageNum == 2 && coinGet > coinHighGet)
			coinHighGet = coinGet;
		if (stageNum == 3 && flyKilled > flyHighKilled)
			flyHighKilled = flyKilled;
		if (stageNum == 4 && ufoKilled > ufoHighKilled)
			ufoHighKilled = ufoKilled;
	}


	public void RestartGame()
	{
		// Pausing is also turned off so the pause menu cannot be toggled while the death menu is
		// shown.
		thePlayer.gameObject.SetActive(false);
		theStageTimer.countDown = false;
		theDeathMenu.gameObject.SetActive(true);
		thePauseMenu.canPause = false;
	}


	public IEnumerator Revive()
	{
		theDeathMenu.gameObject.SetActive(false);

		// The player stays inactive for spawnDelay seconds before being placed again.
		yield return new WaitForSeconds(spawnDelay);
		// Lifts the player 1.35 units; the spawn effect is created at this raised spot and
		// destroyed after 1.5 seconds.
		thePlayer.transform.position = new Vector3(thePlayer.transform.position.x, thePlayer.transform.position.y + 1.35f, thePlayer.transform.position.z);
		GameObject spawnClone = Instantiate(spawnPrefab.gameObject, thePlayer.transform.position, thePlayer.transform.rotation);
		thePlayer.curHealth = thePlayer.maxHealth;
		thePowerupManager.ActivateShieldPowerup(shield, shieldLength);
		thePlayer.gameObject.SetActive(true);
		Destroy(spawnClone, 1.5f);

		// Pausing, the stage timer and movement speed come back only half a second after the
		// player reappears, while the shield is already running.
		yield return new WaitForSeconds(0.5f);
		thePauseMenu.canPause = true;
		theStageTimer.countDown = true;
		thePlayer.moveSpeed = thePlayer.moveSpeedStore;
	}


	//StarRank
	public void StageClear()
	{
		thePlayer.gameObject.SetActive(false);
		thePauseMenu.canPause = false;
		theClearedMenu.gameObject.SetActive(true);

		//Stage 1
		if (stageNum == 1)
		{
			PlayerPrefs.SetInt("S1M", mHighKilled);
			// 0 to 9 kills gives 0 stars, 10 to 19 gives 1, 20 to 29 gives 2, and 30 or more gives
			// 3; negative values also give 0.
			if (mHighKilled == 0 || mHighKilled <= 9)
				rewardStar[0] = 0;
			else if (mHighKilled == 10 || mHighKilled <= 19)
				rewardStar[0] = 1;
			else if (mHighKilled == 20 || mHighKilled <= 29)
				rewardStar[0] = 2;
			else if (mHighKilled >= 30)
				rewardStar[0] = 3;
		}

		//Stage 2
		if (stageNum == 2)
		{
			PlayerPrefs.SetInt("S2M", coinHighGet);
			// Coin bands are wider: up to 24 gives 0, 25 to 49 gives 1, 50 to 99 gives 2, and 100
			// or more gives 3, so 60 coins gives 2 stars.
			if (coinHighGet == 0 || coinHighGet <= 24)
				rewardStar[1] = 0;
			else if (coinHighGet == 25 || coinHighGet <= 49)
				rewardStar[1] = 1;
			else if (coinHighGet == 50 || coinHighGet <= 99)
				rewardStar[1] = 2;
			else if (coinHighGet >= 100)
				rewardStar[1] = 3;
		}

		//Stage 3
		if (stageNum == 3)
		{
			PlayerPrefs.SetInt("S3M", flyHighKilled);
			// Same bands as stage 1.
			if (flyHighKilled == 0 || flyHighKilled <= 9)
				rewardStar[2] = 0;
			else if (flyHighKilled == 10 || flyHighKilled <= 19)
				rewardStar[2] = 1;
			else if (flyHighKilled == 20 || flyHighKilled <= 29)
				rewardStar[2] = 2;
			else if (flyHighKilled >= 30)
				rewardStar[2] = 3;
		}

		//Stage 4
		if (stageNum == 4)
		{
			PlayerPrefs.SetInt("S4M", ufoHighKilled);
			// Same bands as stage 1.
			if (ufoHighKilled == 0 || ufoHighKilled <= 9)
				rewardStar[3] = 0;
			else if (ufoHighKilled == 10 || ufoHighKilled <= 19)
				rewardStar[3] = 1;
			else if (ufoHighKilled == 20 || ufoHighKilled <= 29)
				rewardStar[3] = 2;
			else if (ufoHighKilled >= 30)
				rewardStar[3] = 3;
		}
	}


	/// <summary>
	/// Saves whatever rewardStar holds for this stage, so StageClear has to fill it first.
	/// </summary>
	public void StageDone()
	{
		//StarRank
		if (stageNum == 1)
			PlayerPrefs.SetInt("StarRank1", rewardStar[0]);
		else if (stageNum == 2)
			PlayerPrefs.SetInt("StarRank2", rewardStar[1]);
		else if (stageNum == 3)
			PlayerPrefs.SetInt("StarRank3", rewardStar[2]);
		else if (stageNum == 4)
			PlayerPrefs.SetInt("StarRank4", rewardStar[3]);

		//Coins
		theCoinManager.totalCoinCount += theCoinManager.coinCount;
		// coinCount is added to the total before saving, so each call adds it again.
		PlayerPrefs.SetInt("OverAllCoins", theCoinManager.totalCoinCount);

		//Scene
		SceneManager.LoadScene(2);
	}
}
