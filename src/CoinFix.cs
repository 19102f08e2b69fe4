/*
 * Reactivates every coin in theCoin each time this object is enabled, which brings back coins that
 * were picked up or hidden.
 */
using UnityEngine;

public class CoinFix : MonoBehaviour {

    public GameObject[] theCoin;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnEnable()
    {
        for (int i = 0; i < theCoin.Length; i++)
        {
            theCoin[i].gameObject.SetActive(true);
        }
    }
}
