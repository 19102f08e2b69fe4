/*
 * Shows the title screen. The first mouse click slides the two gates toward their center points,
 * and 0.8 seconds later the gameLevel scene loads.
 */
using System.Collections;
using com.garlefen.androidnativeplugin;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace com.garlefen.androidnativeplugin
{
	public class MainMenu : MonoBehaviour
	{
		public string gameLevel;
		public GameObject[] Gates;
		public Transform[] centerTransform;
		public float moveSpeedR;
		public float moveSpeedL;
		bool startMove;


		void Start()
		{
			Screen.SetResolution(1024, 600, true);
			// Time.timeScale carries across scenes, and loading from the paused stage menu leaves
			// it at 0. Without this reset the scaled WaitForSeconds in Transition would never
			// finish.
			Time.timeScale = 1;
		}


		void Update()
		{
			// startMove stops later clicks from starting the transition again.
			if (Input.GetMouseButtonDown(0) && !startMove)
			{
				startMove = true;
				StartCoroutine(Transition());
			}

			if (startMove == true)
			{
				Gates[0].transform.position = Vector3.MoveTowards(Gates[0].transform.position, centerTransform[0].transform.position, moveSpeedR * Time.deltaTime);
				Gates[1].transform.position = Vector3.MoveTowards(Gates[1].transform.position, centerTransform[1].transform.position, moveSpeedL * Time.deltaTime);
			}
		}


		IEnumerator Transition()
		{
			yield return new WaitForSeconds(0.8f);
			SceneManager.LoadScene(gameLevel);
		}
	}
}
