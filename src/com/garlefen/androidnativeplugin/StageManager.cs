/*
 * Drives a stage-select menu. Buttons call Stage1 to Stage4 or Upgrades to fill and open a panel,
 * Play loads the chosen scene, and Return or the Cancel button closes it. Each frame, Update
 * slides the stage and upgrade boxes toward the panel while their flag is set and back home
 * otherwise, opens two gates once gateTimer runs out, and marks stages cleared from the saved star
 * ranks. On Android it turns two quick back presses into a quit. A stage opens only when the
 * previous stage's saved star rank meets its requirement.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using com.garlefen.androidnativeplugin;

namespace com.garlefen.androidnativeplugin
{
	public class StageManager : MonoBehaviour
	{
		private bool stage;
		private bool upgrade;

		public float timeRemaining = 2;
		public float moveSpeed;
		public int stageCounter;
		public int stageNum;
		public int rewardStar;
		public string stageName;

		public int counter;
		public bool timed;

		public GameObject thePanel;
		public GameObject theStage;
		public GameObject theUpgrade;
		public GameObject[] theStagesUI;
		public GameObject[] theBoxInd;

		public Transform theStagePos;
		public Transform theUpgradePos;
		public Text title;
		public Text mission;
		public Text requirements;
		public Text[] Objective;
		public Image starsUI;
		public Sprite[] starsInd;

		// Start is called before the first frame update
		void Start()
		{
			// A time scale of 0 would freeze every deltaTime-driven slide, gate and timer in
			// Update, so it is set back to 1 here.
			Time.timeScale = 1f;
			startMove = true;
			Screen.SetResolution(1024, 600, true);
		}

		// Update is called once per frame
		void Update()
		{
			if (stage == true || upgrade == true)
			{
				if (Input.GetButtonDown("Cancel"))
				{
					stage = false;
					upgrade = false;

					thePanel.SetActive(false);
					// Returning skips the slides for this frame; the boxes start back toward their
					// home positions on the next one.
					return;
				}
			}

			if (stage == true)
			{
				theStage.transform.position = Vector3.
				MoveTowards(theStage.transform.position, thePanel.transform.position, moveSpeed * Time.deltaTime);
			}
			else
			{
				theStage.transform.position = Vector3.
				MoveTowards(theStage.transform.position, theStagePos.position, moveSpeed * Time.deltaTime);
			}
			if (upgrade == true)
			{
				theUpgrade.transform.position = Vector3.
				MoveTowards(theUpgrade.transform.position, thePanel.transform.position, moveSpeed * Time.deltaTime);
			}
			else
			{
				theUpgrade.transform.position = Vector3.
				MoveTowards(theUpgrade.transform.position, theUpgradePos.position, moveSpeed * Time.deltaTime);
			}

			// startMove is set in Start. Once both gates sit exactly on their targets it turns
			// off, and the gates stop being moved.
			if (startMove == true)
			{
				gateTimer -= Time.deltaTime;

				if(gateTimer <= 0)
				{
					Gates[0].transform.position = Vector3.
					MoveTowards(Gates[0].transform.position, LPos.transform.position, moveSpeedR * Time.deltaTime);
					Gates[1].transform.position = Vector3.
					MoveTowards(Gates[1].transform.position, RPos.transform.position, moveSpeedL * Time.deltaTime);
				}
				
				if (Gates[0].transform.position == LPos.position && Gates[1].transform.position == RPos.position)
				{
					startMove = false;
				}
			}

			// These checks repeat every frame. Once a stage's star requirement is met, they hide
			// its theStagesUI entry, stop its box animation, make the box opaque white and reveal
			// the next box. Stage 3 needs 2 stars, matching the check in Stage4.
			if (PlayerPrefs.GetInt("StarRank1") >= 1)
			{
				theStagesUI[0].SetActive(false);
				theBoxInd[0].gameObject.GetComponent<Animation>().enabled = false;
				theBoxInd[0].gameObject.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);

				theBoxInd[1].SetActive(true);
			}
			if (PlayerPrefs.GetInt("StarRank2") >= 1)
			{
				theStagesUI[1].SetActive(false);
				theBoxInd[1].gameObject.GetComponent<Animation>().enabled = false;
				theBoxInd[1].gameObject.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);

				theBoxInd[2].SetActive(true);
			}
			if (PlayerPrefs.GetInt("StarRank3") >= 2)
			{
				theStagesUI[2].SetActive(false);
				theBoxInd[2].gameObject.GetComponent<Animation>().enabled = false;
				theBoxInd[2].gameObject.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);

				theBoxInd[3].SetActive(true);
			}
			if (PlayerPrefs.GetInt("StarRank4") == 3)
			{
				theBoxInd[3].gameObject.GetComponent<Animation>().enabled = false;
				theBoxInd[3].gameObject.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
			}

			//Time Count for Quit confirmation
			if (timed == true)
			{
				timeRemaining -= Time.deltaTime;

			}

			// This runs before the key check, so an expired window resets the count first. For
			// example, a back press at 0 s sets counter to 1 and starts the 2 second window. A
			// second press at 1.5 s makes it 2 and quits, while no press by 2 s resets counter to
			// 0.
			if (timeRemaining < 0)
			{
				counter = 0;
				timeRemaining = 2;
				timed = false;
			}

			if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
			{
				counter = counter + 1;
				timed = true;

				if (counter == 1)
				{
					AndroidNativePlugin.ShowToastMessage("Press back button again to exit", ToastTimeLength.Short);
				}

				if (counter == 2)
				{
					Application.Quit();
				}

			}
		}

		public void Upgrades()
		{
			thePanel.SetActive(true);
			upgrade = true;
		}



		public void Stage1()
		{
			thePanel.SetActive(true);
			title.text = "Stage 1";
			mission.text = "Kill Monsters as Many as You Can";
			requirements.text = "Get at least 1 star to unlock the next stage";
			Objective[0].text = "10";
			Objective[1].text = "20";
			Objective[2].text = "30";
			stageName = "Stage1";
			stageNum = 1;
			// The saved rank is used directly as an index, so starsInd needs one sprite for each
			// rank value it can hold, including 0 for a stage never saved.
			starsUI.sprite = starsInd[PlayerPrefs.GetInt("StarRank1")];
			// StageRewardManager reads this key in its Start to learn which stage is being played.
			PlayerPrefs.SetInt("StageNumber", stageNum);
			stage = true;
		}
		public void Stage2()
		{
			rewardStar = PlayerPrefs.GetInt("StarRank1");
			if (rewardStar >= 1)
			{
				thePanel.SetActive(true);
				title.text = "Stage 2";
				mission.text = "Collect Coins as Many as You Can";
				requirements.text = "Get at least 1 star to unlock the next stage";
				Objective[0].text = "25";
				Objective[1].text = "50";
				Objective[2].text = "100";
				stageName = "Stage2";
				stageNum = 2;
				starsUI.sprite = starsInd[PlayerPrefs.GetInt("StarRank2")];
				PlayerPrefs.SetInt("StageNumber", stageNum);
				stage = true;
			}
		}
		public void Stage3()
		{
			rewardStar = PlayerPrefs.GetInt("StarRank2");
			if (rewardStar >= 1)
			{
				thePanel.SetActive(true);
				title.text = "Stage 3";
				mission.text = "Kill Flying Monsters as Many as You Can";
				requirements.text = "Get at least 2 star to unlock the next stage";
				Objective[0].text = "10";
				Objective[1].text = "20";
				Objective[2].text = "30";
				stageName = "Stage3";
				stageNum = 3;
				starsUI.sprite = starsInd[PlayerPrefs.GetInt("StarRank3")];
				PlayerPrefs.SetInt("StageNumber", stageNum);
				stage = true;
			}
		}
		public void Stage4()
		{
			rewardStar = PlayerPrefs.GetInt("StarRank3");
			if (rewardStar >= 2)
			{
				thePanel.SetActive(true);
				title.text = "Stage 4";
				mission.text = "Kill UFO Monsters as Many as You Can";
				requirements.text = "Get 3 star to unlock the next Map";
				Objective[0].text = "10";
				Objective[1].text = "20";
				Objective[2].text = "30";
				stageName = "Stage4";
				stageNum = 4;
				starsUI.sprite = starsInd[PlayerPrefs.GetInt("StarRank4")];
				PlayerPrefs.SetInt("StageNumber", stageNum);
				stage = true;
			}
		}

		public void Play()
		{
			// stageName is set only by the Stage methods, so Play loads whichever stage was opened
			// last.
			SceneManager.LoadScene(stageName);
		}

		public void Return()
		{
			if(stage == true || upgrade == true)
			{
				stage = false;
				upgrade = false;

				thePanel.SetActive(false);
			}

		}

		/// <summary>
		/// These are the gate animation settings: after gateTimer seconds, Gates[0] moves to LPos
		/// at moveSpeedR and Gates[1] moves to RPos at moveSpeedL.
		/// </summary>
		public float gateTimer;
		public GameObject[] Gates;
		public Transform LPos;
		public Transform RPos;
		public float moveSpeedR;
		public float moveSpeedL;
		private bool startMove;
	}
}
