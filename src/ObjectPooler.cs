/*
 * Pre-creates pooledAmount inactive copies of pooledObject and hands out the first inactive one,
 * growing the pool when all copies are in use.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPooler : MonoBehaviour
{
	public GameObject pooledObject;
	public int pooledAmount;

	List<GameObject> pooledObjects;

	void Start()
	{
		pooledObjects = new List<GameObject>();
		for (int i = 0; i < pooledAmount; i++)
		{
			GameObject obj = Instantiate(pooledObject);
			obj.SetActive(false);
			pooledObjects.Add(obj);
		}
	}

	public GameObject GetPooledObject()
	{
		for (int i = 0; i < pooledObjects.Count; i++)
		{
			// Returned objects stay inactive; the caller must activate them, or the next call
			// returns the same one.
			if (!pooledObjects[i].activeInHierarchy)
				return pooledObjects[i];
		}

		GameObject obj = Instantiate(pooledObject);
		obj.SetActive(false);
		pooledObjects.Add(obj);
		return obj;
	}
}
