/*
 * Counts the coins collected in the current run and shows that count on two text fields. A third
 * field shows the saved overall total, which is read once from PlayerPrefs in Start.
 */
using UnityEngine.UI;
using UnityEngine;

public class CoinManager : MonoBehaviour {

    public int coinCount;
    public int totalCoinCount;
    public Text coinText;
    public Text coinText2;
    public Text totalText;
    // Use this for initialization
    void Start () {

        // GetInt returns 0 when "OverAllCoins" has never been saved.
        totalCoinCount = PlayerPrefs.GetInt("OverAllCoins");
    }
	
	// Update is called once per frame
	void Update () {
        // Example: coinCount 1234 shows as 1,234, since the "n0" format adds group separators and
        // no decimals.
        coinText.text = "" + Mathf.Round(coinCount).ToString("n0");
        coinText2.text = "" + Mathf.Round(coinCount).ToString("n0");
        totalText.text = "" + Mathf.Round(totalCoinCount).ToString("n0");
	}

    public void AddCoin(int coinToAdd)
    {
        coinCount += coinToAdd;
    }
}
