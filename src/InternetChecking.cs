/*
 * Repeats a web request until one succeeds, then initialises Unity Ads with the Android game id if
 * ads are supported and not yet initialised. Attempts are spaced at least two seconds apart.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

public class InternetChecking : MonoBehaviour
{
	public bool unityAdsInitialized;
	[SerializeField] bool testMode;
	public bool checking;
	[SerializeField] string androidGameId = "YOUR_ANDROID_GAME_ID";

	void Start()
	{
		StartCoroutine(checkInternetConnection());
	}


	void Update()
	{
	}


	public IEnumerator checkInternetConnection()
	{
		float timeCheck = 2;
		string gameId = null;

		while (unityAdsInitialized == false)
		{
			using WWW www = new WWW("http://google.com");
			float t1 = Time.fixedTime;
			yield return www;

			if (www.error == null)
			{
				gameId = androidGameId;
				if (Advertisement.isSupported && !Advertisement.isInitialized)
				{
					Advertisement.Initialize(gameId, testMode);
					unityAdsInitialized = true;
				}
				// The loop ends on the first successful request, even when ads were not
				// initialised.
				break;
			}

			float t2 = Time.fixedTime - t1;
			if (t2 < timeCheck)
				yield return new WaitForSeconds(timeCheck - t2);
		}
	}
}
