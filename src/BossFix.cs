/*
 * Acts as a trigger zone that halts and resets the rolling boss. Its counter decides what a boss
 * contact does: either pause the forward move for timer seconds and then set the speed to 8, or
 * stop the spin and lift the boss before restoring normal physics. It reads and writes the first
 * BossController found in the scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossFix : MonoBehaviour {

    public float timer;
    public int counter;
    public float moveSpeed;
    public bool moveUp;
    private BossController theBoss;
    // Use this for initialization
    void Start () {
        theBoss = FindObjectOfType<BossController>();
	}
	
	// Update is called once per frame
	void Update () {
        if (moveUp)
        {
            theBoss.transform.position = new Vector2(theBoss.transform.position.x, theBoss.transform.position.y + moveSpeed * Time.deltaTime);
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // A Boss contact while counter is 0 sets it to 3, so the same contact also falls into the
        // stop-and-lift branch below.
        if (other.gameObject.tag == "Boss" & counter == 0)
        {
            counter = 3;
        }
        if (other.gameObject.tag == "Boss" & counter == 2)
        {
            other.gameObject.GetComponent<BossController>().moveSpeed = 0;
            // Started by name. StopAllCoroutines at its end also stops any other coroutine on this
            // component.
            StartCoroutine("MoveBack");
        }
        else
        if (other.gameObject.tag == "Boss" && counter == 3)
        {
            theBoss.moveSpeed = 0;
            theBoss.rotationSpeed = 0;
            theBoss.transform.rotation = Quaternion.identity;
            StartCoroutine("MoveUp");
        }
    }

    IEnumerator MoveBack()
    {
        yield return new WaitForSeconds(timer);
        theBoss.moveSpeed = 8;
        StopAllCoroutines();
    }

    /// <summary>
    /// After 0.7 seconds the boss rises at moveSpeed for 0.5 seconds. It then gets gravity, frozen
    /// rotation and a solid collider back.
    /// </summary>
    IEnumerator MoveUp()
    {
        yield return new WaitForSeconds(0.7f);
        moveUp = true;
        yield return new WaitForSeconds(0.5f);
        theBoss.GetComponent<Rigidbody2D>().isKinematic = false;
        theBoss.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
        theBoss.GetComponent<PolygonCollider2D>().isTrigger = false;
        moveUp = false;
        StopAllCoroutines();

    }
}
