/*
 * Backs the death menu buttons. Restart reloads the current scene and the main menu button loads
 * the menu scene. Revive shows a rewarded video ad, and a finished ad asks GameManager to run its
 * Revive coroutine. Start shows the revive button only when the ad system is initialized and
 * ready.
 */
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine;


public class DeathMenu : MonoBehaviour {

    public string mainMenuLevel, theSameLevel;
    public GameObject reviveBtn;

    private ScoreManager theScoreManager;
    private CoinManager theCoinManager;
    // Use this for initialization
    void Start () {
        theScoreManager = FindObjectOfType<ScoreManager>();
        theCoinManager = FindObjectOfType<CoinManager>();
        CheckForAds();
    }

    // Update is called once per frame
    void Update () {
		
	}

    public void Restart()
    {
        SceneManager.LoadScene(theSameLevel);
        // These resets act on the current managers right after the load is requested, because
        // LoadScene completes on a later frame.
        theScoreManager.scoreCount = 0;
        theCoinManager.coinCount = 0;
    }

    public void ReviveGame()
    {
        //revive game with ads
        Advertisement.Show("rewardedVideo", new ShowOptions(){resultCallback = HandleResult});
        // The button is hidden once used, so one death offers one ad revive.
        reviveBtn.SetActive(false);

    }

    public void BackToMainMenu()
    {
        SceneManager.LoadScene(mainMenuLevel);
        theScoreManager.scoreCount = 0;
    }

    public void CheckForAds()
    {
        if (Advertisement.isInitialized && Advertisement.IsReady())
        {
            //if ads is ready show button
            reviveBtn.SetActive(true);
            Debug.Log("Ads is initialized");
        }
        else
        {
            //if there is no ads to show disable the button
            reviveBtn.SetActive(false);
        }
    }

    private void HandleResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                // this will revive your character.
                FindObjectOfType<GameManager>().StartCoroutine("Revive");

                break;
            case ShowResult.Skipped:
                Debug.Log("Player Skipped the Ads");
                break;
            case ShowResult.Failed:
                Debug.Log("Player failed to launch the ad ?Internet?");
                break;

        }
    }
}
