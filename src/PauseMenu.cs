/*
 * Toggles pause with the Cancel button. While canPause is true, it applies the state every frame
 * to the pause UI, both audio sources and Time.timeScale. When canPause is false none of this
 * runs, so the last applied state stays in effect.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseMenu : MonoBehaviour {

	public GameObject PauseUI;
	public GameObject warningUI;
	public bool canPause;
	public bool paused;
	AudioSource theMainCamera;

	ScoreManager theScoreManager;

	void Start()
	{
		theMainCamera = gameObject.GetComponent<AudioSource>();
		theScoreManager = FindObjectOfType<ScoreManager>();
		canPause = true;
	}


	void Update()
	{
		if (canPause)
		{
			if (Input.GetButtonDown("Cancel"))
				paused = !paused;

			if (paused)
			{
				//Pausing
				PauseUI.SetActive(true);
				theMainCamera.Pause();
				warningUI.GetComponent<AudioSource>().Pause();
				Time.timeScale = 0;
			}
			if (!paused)
			{
				//Unpausing
				PauseUI.SetActive(false);
				theMainCamera.UnPause();
				warningUI.GetComponent<AudioSource>().UnPause();
				Time.timeScale = 1;
			}
		}
	}


	public void Resume()
	{
		// Takes effect on the next Update, and only while canPause is true.
		paused = false;
	}


	public void BTM()
	{
		SceneManager.LoadScene(2);
		theScoreManager.scoreCount = 0;
	}


	public void Quit()
	{
		Application.Quit();
		theScoreManager.scoreCount = 0;
	}
}
