/*
 * Keeps the camera a fixed horizontal distance ahead of the player until StageComplete is called.
 * After that the camera stops following and the player's controls are turned off. Start also
 * forces full-screen resolution and resets timeScale to 1.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class CameraControl : MonoBehaviour {

    public PlayerController thePlayer;
	public float distanceToMove;

	public bool followPlayer;
	// Use this for initialization
	void Start () {
        Screen.SetResolution(1024, 600, true);
        Time.timeScale = 1;
        followPlayer = true;

        thePlayer = FindObjectOfType<PlayerController>();
	}
	
	// Update is called once per frame
	void Update () {
		if(followPlayer)
		{
            // Only x follows the player; y and z keep their scene values.
            transform.position = new Vector3(thePlayer.transform.position.x+5.3f, transform.position.y, transform.position.z);
        }
	}

    public void StageComplete()
    {
        followPlayer = false;
        thePlayer.controls = false;
    }
}
