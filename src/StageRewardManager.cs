using UnityEngine;
using UnityEngine.SceneManagement;

public class StageRewardManager : MonoBehaviour
{
	public int stageCounter;
	public int stageNum;
	public bool stageDone;
	public GameManager theGameManager;
	// Start is called before the first frame update
	void Start()
	{
		stageNum = PlayerPrefs.GetInt("StageNumber");
	}

	// Update is called once per frame
	void Update()
	{
		if (stageNum == 1)
		{

		}
	}

	private void OnCollisionEnter2D(Collision2D other)
	{
		if (other.gameObject.tag == "Player")
		{
			theGameManager.StageClear();
		}
		if(other.gameObject.tag == "Monster")
		{
			other.gameObject.GetComponent<MonstersGlobal>().curHealth = other.gameObject.GetComponent<MonstersGlobal>().maxHealth;
		}
	}

}
