/*
 * Defines a behaviour whose Start and Update are empty and do nothing.
 */
using UnityEngine;

public class Monsters : MonoBehaviour
{
	void Start()
	{
	}


	void Update()
	{
	}
}
