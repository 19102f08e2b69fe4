/*
 * Shows a splash image that fades in over 1.5 seconds, holds, then fades out over 2.5 seconds, and
 * loads the scene named by theMainMenu five seconds after starting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Splash : MonoBehaviour {

	public Image	splashImage;
	public string	theMainMenu;
	
	private IEnumerator Start () {
		splashImage.canvasRenderer.SetAlpha(0.0f);

		FadeIn();
		
		yield return new WaitForSeconds(2.5f);

		FadeOut();

		yield return new WaitForSeconds(2.5f);
		
		SceneManager.LoadScene (theMainMenu);
	}

	void FadeIn(){
		splashImage.CrossFadeAlpha (1.0f, 1.5f, false);

	}

	void FadeOut(){
		splashImage.CrossFadeAlpha (0.0f, 2.5f, false);

	}
}
