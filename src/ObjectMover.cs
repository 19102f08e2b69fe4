/*
 * Slides the object along x by moveSpeed each frame and holds the speed at zero while PauseMenu
 * reports paused.
 */
using UnityEngine;

public class ObjectMover : MonoBehaviour
{
	public float moveSpeed;
	float moveSpeedStore;

	PauseMenu thePauseMenu;

	void Start()
	{
		thePauseMenu = FindObjectOfType<PauseMenu>();
		moveSpeedStore = moveSpeed;
	}

	// Update is called once per frame
	void Update()
	{
		transform.position = new Vector2(transform.position.x + moveSpeed * Time.deltaTime, transform.position.y);

		if (thePauseMenu.paused)
			moveSpeed = 0;
		else
			moveSpeed = moveSpeedStore;
	}
}
