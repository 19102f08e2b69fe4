/*
 * Erases all saved PlayerPrefs data, such as the coin total and stage number, as soon as its
 * object starts.
 */
using UnityEngine;

public class Deleter : MonoBehaviour {

    // Use this for initialization
	void Start () {
        PlayerPrefs.DeleteAll();
        Debug.Log("All PlayerPrefs are Deleted");
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
