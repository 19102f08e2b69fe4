/*
 * Moves thePlatform through the points array in order and loops back to the first point, but only
 * while startMoving is set.
 */
using UnityEngine;

public class MovingPlatform : MonoBehaviour
{
	public GameObject thePlatform;
	public float moveSpeed;
	public Transform currentPoint;
	public Transform[] points;
	public int pointSelection;
	public bool startMoving;


	void Start()
	{
		currentPoint = points[pointSelection];
	}


	void Update()
	{
		if (startMoving)
		{
			thePlatform.transform.position = Vector3.MoveTowards(thePlatform.transform.position, currentPoint.position, Time.deltaTime * moveSpeed);

			// Exact equality works because MoveTowards stops on the target; with three points the
			// order is 0, 1, 2, 0.
			if (thePlatform.transform.position == currentPoint.position)
			{
				pointSelection++;

				if (pointSelection == points.Length)
					pointSelection = 0;

				currentPoint = points[pointSelection];
			}
		}
	}
}
