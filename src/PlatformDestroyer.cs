using UnityEngine;

public class PlatformDestroyer : MonoBehaviour
{
	public GameObject platformDestructionPoint;

	// Use this for initialization
	void Start()
	{
		platformDestructionPoint = GameObject.Find("PlatformDestructionPoint");
	}

	// Update is called once per frame
	void Update()
	{
		if (transform.position.x < platformDestructionPoint.transform.position.x)
			gameObject.SetActive(false);
	}
}
