/*
 * Offers a button that plays a rewarded video ad and doubles the CoinManager's coin count once the
 * ad is watched to the end.
 */
using UnityEngine.Advertisements;
using UnityEngine;

public class StageClearAds : MonoBehaviour {
	public GameObject doubleBtn;

	public int doubledCoins;
	private CoinManager theCoinManager;

	void Start () {
		theCoinManager = FindObjectOfType<CoinManager> ();
		CheckForAds ();
	}

	void Update () {
	}
	
	/// <summary>
	/// The button is hidden right after the request, so the reward is offered only once. The result
	/// arrives later through HandleResult.
	/// </summary>
	public void DoubleCoins(){
		Advertisement.Show ("rewardedVideo", new ShowOptions(){
			resultCallback = HandleResult
		});
		doubleBtn.SetActive (false);
	}

	public void CheckForAds(){
		if (Advertisement.isInitialized && Advertisement.IsReady()) {
			doubleBtn.SetActive (true);
			Debug.Log ("Ads is initialized");
		} else {
			doubleBtn.SetActive (false);
		}
	}

	void HandleResult(ShowResult result){
		switch(result){
		case ShowResult.Finished:
			doubledCoins = theCoinManager.coinCount + theCoinManager.coinCount;
			theCoinManager.coinCount = doubledCoins;
			break;
		case ShowResult.Skipped:
			Debug.Log ("Player Skipped the Ads");
			break;
		case ShowResult.Failed:
			Debug.Log ("Player failed to launch the ad ?Internet?");
			break;
		}
	}
}
