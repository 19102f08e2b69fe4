/*
 * Unity component that holds an object pool reference; its Start and Update methods do nothing.
 */
using UnityEngine;

public class MonstersRoll : MonoBehaviour
{
	public ObjectPooler monsterRollPool;

	void Start()
	{
	}


	void Update()
	{
	}
}
