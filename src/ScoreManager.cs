/*
 * Tracks the running score and shows it in two text fields beside the high score. A separate high
 * score is kept in PlayerPrefs for each stage, chosen by the StageNumber key.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour {

	public Text scoreText;
	public Text scoreText2;
	public Text hiScoreText;

	public float scoreCount;
	public float hiScoreCount;

	// Use this for initialization
	void Start () {
		if (PlayerPrefs.HasKey ("HighScore")) {
			hiScoreCount = PlayerPrefs.GetFloat ("HighScore");
		}
		// For stages 1 to 4, the stage's own key replaces the general HighScore value, and a
		// missing key reads as 0.
		if (PlayerPrefs.GetInt ("StageNumber") == 1) {
			hiScoreCount = PlayerPrefs.GetFloat ("HighScoreS1");
		} else if (PlayerPrefs.GetInt ("StageNumber") == 2) {
			hiScoreCount = PlayerPrefs.GetFloat ("HighScoreS2");
		} else if (PlayerPrefs.GetInt ("StageNumber") == 3) {
			hiScoreCount = PlayerPrefs.GetFloat ("HighScoreS3");
		} else if (PlayerPrefs.GetInt ("StageNumber") == 4) {
			hiScoreCount = PlayerPrefs.GetFloat ("HighScoreS4");
		}
	}
	
	// Update is called once per frame
	void Update () {
		// A new best is saved on every frame that it grows. Stage numbers other than 1 to 4 keep
		// it only in memory.
		if (scoreCount > hiScoreCount) {
			hiScoreCount = scoreCount;
			if (PlayerPrefs.GetInt ("StageNumber") == 1) {
				PlayerPrefs.SetFloat ("HighScoreS1", hiScoreCount);
			} else if (PlayerPrefs.GetInt ("StageNumber") == 2) {
				PlayerPrefs.SetFloat ("HighScoreS2", hiScoreCount);
			} else if (PlayerPrefs.GetInt ("StageNumber") == 3) {
				PlayerPrefs.SetFloat ("HighScoreS3", hiScoreCount);
			} else if (PlayerPrefs.GetInt ("StageNumber") == 4) {
				PlayerPrefs.SetFloat ("HighScoreS4", hiScoreCount);
			}
		}
		// The score is a float but is shown rounded to a whole number.
		scoreText.text = "" + Mathf.Round(scoreCount);
		scoreText2.text = "" + Mathf.Round (scoreCount);
		hiScoreText.text = "" + Mathf.Round (hiScoreCount);
	}

	public void AddScore(int scoreToAdd){
		scoreCount += scoreToAdd;
	}
}
