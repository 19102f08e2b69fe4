using UnityEngine;
using UnityEngine.SceneManagement;

public class Touch : MonoBehaviour
{
	public string gameLevel;
	// Start is called before the first frame update
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
		}
	}
}
