/*
 * Builds an endless course of pooled objects ahead of the player, whenever this object's x is less
 * than generationPoint's x. Each time, it places the next platform after a random gap and height
 * step. It then rolls separate percentage chances to add a powerup, flying alien and coin in the
 * gap, and spikes, a ground monster, a roller with its warning, and a walker. The generator's own
 * transform is the cursor, and it finishes each placement at the new platform's right edge.
 */
using UnityEngine;

public class PlatformGenerator : MonoBehaviour {

	public GameObject thePlatform;
	public GameObject warning;
	public Transform generationPoint;

	public float distanceBetween;
	public float minMonHeight;
	public float maxMonHeight;
	private float platformWidth;
	public float distanceBetweenMin;
	public float distanceBetweenMax;
	
	public ObjectPooler[] theObjectPools;
	private float minHeight;
	public Transform maxHeightPoint;
	private float maxHeight;
	public float maxHeightChange;
	private float heightChange;

	public float randomSpikeThreshold;
	public ObjectPooler spikePool;
	private int monsterSelector;
	public float randomMonsterThreshold;
	public ObjectPooler[] monsterPool;

	public float flyingAlienHeight;
	public ObjectPooler flyingAlienPool;
	public float flyingAlienThreshold;

	public ObjectPooler monsterRollerPool;
	public float rollerThreshold; 
	public ObjectPooler monsterWalkerPool;
	public float walkerThreshold;

	public float powerupHeight;
	public ObjectPooler powerupPool;
	public float powerupThreshold;

	private int coinSelector;
	public ObjectPooler[] coinPool;
	public float coinHeight;
	public float coinThreshold;

	private int platformSelector;
	private int newPlatformSelector;
	/// <summary>
	/// Collider width of each platform prefab, indexed like theObjectPools and filled in Start.
	/// </summary>
	private float[] platformWidths;

	public float warningTime;
	public Transform rollSpawnPoint;
	// Use this for initialization
	void Start () {
		platformWidths = new float[theObjectPools.Length];
		for (int i = 0; i < theObjectPools.Length; i++) {
			// Each width is the prefab's BoxCollider2D size.x, so every platform prefab needs that
			// component.
			platformWidths[i] = theObjectPools[i].pooledObject.GetComponent<BoxCollider2D> ().size.x;
		}
		
		// The generator's starting y becomes the lowest allowed platform height, and
		// maxHeightPoint's y becomes the highest.
		minHeight = transform.position.y;
		maxHeight = maxHeightPoint.position.y;
		// -1 matches no pool index, so the first pick always passes the repeat check in Update.
		newPlatformSelector = -1;
	}
	
	// Update is called once per frame
	void Update () {
		if (transform.position.x < generationPoint.position.x) {
			distanceBetween = Random.Range (distanceBetweenMin, distanceBetweenMax);
			platformSelector = Random.Range (0, theObjectPools.Length);

			// A pick equal to the previous one spawns nothing this frame. Since the cursor did not
			// move, the check runs again next frame with a new pick, so with two or more pools the
			// same pool never appears twice in a row.
			if (newPlatformSelector != platformSelector || theObjectPools.Length == 1) {
				// A random step of up to maxHeightChange up or down from the current height, then
				// clamped to the range minHeight to maxHeight.
				heightChange = transform.position.y + Random.Range (maxHeightChange, -maxHeightChange);
		
				if (heightChange > maxHeight) {
					heightChange = maxHeight;
				} else if (heightChange < minHeight) {
					heightChange = minHeight;
				} 

				// Thresholds are percentages, so a threshold of 25 gives roughly a one-in-four
				// chance per platform. The powerup, alien and coin are placed before the cursor
				// moves, so they sit midway across the gap at heights measured from the previous
				// platform's y.
				if (Random.Range (0f, 100f) < powerupThreshold) {
					GameObject powerup = powerupPool.GetPooledObject ();

					powerup.transform.position = transform.position + new Vector3 (distanceBetween / 2, powerupHeight, 0f);

					powerup.SetActive (true);
				}

				if (Random.Range (0f, 100f) < flyingAlienThreshold) {
					// The alien's height is rolled again for each spawn, between minMonHeight and
					// maxMonHeight.
					flyingAlienHeight = Random.Range (minMonHeight, maxMonHeight);
					GameObject flyingAlien = flyingAlienPool.GetPooledObject ();

					flyingAlien.transform.position = transform.position + new Vector3 (distanceBetween / 2, flyingAlienHeight, 0f);

					flyingAlien.SetActive (true);
				}

				if (Random.Range (0f, 100f) < coinThreshold) {
					coinSelector = Random.Range (0, coinPool.Length);

					GameObject coinObject = coinPool[coinSelector].GetPooledObject ();

					coinObject.transform.position = transform.position + new Vector3 (distanceBetween / 2, coinHeight, 0f);
					coinObject.transform.rotation = transform.rotation;

					coinObject.SetActive (true);
				}

				// Advance by half the new platform's width plus the gap to reach its centre: from
				// x 10 with width 6 and gap 3, the centre is 16.
				transform.position = new Vector3 (transform.position.x + platformWidths [platformSelector] / 2 + distanceBetween, heightChange, transform.position.z);

				GameObject newPlatform = theObjectPools [platformSelector].GetPooledObject ();

				newPlatform.transform.position = transform.position;
				newPlatform.transform.rotation = transform.rotation;
				newPlatform.SetActive (true);

				if (Random.Range (0f, 100f) < randomSpikeThreshold) {
					GameObject newSpike = spikePool.GetPooledObject ();

					// Spikes and monsters get a random x within the platform, kept 1 unit in from
					// each edge, and sit 0.25 above its centre.
					float spikeXPosition = Random.Range (-platformWidths [platformSelector] / 2 + 1f, platformWidths [platformSelector] / 2 - 1f);
					Vector3 spikePos = new Vector3 (spikeXPosition, 0.25f, 0f);

					newSpike.transform.position = transform.position + spikePos;
					newSpike.transform.rotation = transform.rotation;
					newSpike.SetActive (true);
				}

				if (Random.Range (0f, 100f) < randomMonsterThreshold) {
					monsterSelector = Random.Range (0, monsterPool.Length);

					GameObject newMonster = monsterPool [monsterSelector].GetPooledObject ();

					float monsterXPosition = Random.Range (-platformWidths [platformSelector] / 2 + 1f, platformWidths [platformSelector] / 2 - 1f);
					Vector3 monsterPos = new Vector3 (monsterXPosition, 0.25f, 0f);

					newMonster.transform.position = transform.position + monsterPos;
					newMonster.transform.rotation = transform.rotation;
					newMonster.SetActive (true);
				}

				if (Random.Range (0f, 100f) < rollerThreshold) {
					GameObject roller = monsterRollerPool.GetPooledObject ();
					// The warning's timer is set before it is activated, and rollers and walkers
					// appear at rollSpawnPoint rather than on the new platform.
					warning.gameObject.GetComponent<WarningTimer>().warningTimer = warningTime;
					warning.gameObject.SetActive(true);
					roller.transform.position = rollSpawnPoint.transform.position;
					roller.transform.rotation = transform.rotation;
					roller.SetActive (true);
				}

				if (Random.Range (0f, 100f) < walkerThreshold) {
					GameObject walker = monsterWalkerPool.GetPooledObject ();

					walker.transform.position = rollSpawnPoint.transform.position;
					walker.transform.rotation = transform.rotation;
					walker.SetActive (true);
				}

				// Move on by the other half width so the cursor rests on the platform's right edge
				// (19 in the example above), where the next gap starts.
				transform.position = new Vector3 (transform.position.x + platformWidths [platformSelector] / 2, transform.position.y, transform.position.z);
			}
			newPlatformSelector = platformSelector;
		}
	}
}
