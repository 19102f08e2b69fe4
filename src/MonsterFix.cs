/*
 * While a Player- or Shield-tagged collider overlaps this object's trigger, gravity is switched
 * off and the box collider becomes a trigger. OnTriggerStay2D reapplies this every physics step of
 * the overlap. On exit, gravity returns to 1 and the collider becomes solid again.
 */
using UnityEngine;

public class MonsterFix : MonoBehaviour
{
	public Rigidbody2D rbd2d;
	public BoxCollider2D theBoxCollider;

	void Start()
	{
	}


	void Update()
	{
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		if (other.CompareTag("Player") || other.CompareTag("Shield"))
		{
			rbd2d.gravityScale = 0.0f;
			theBoxCollider.isTrigger = true;
		}
	}
	private void OnTriggerStay2D(Collider2D other)
	{
		if (other.CompareTag("Player") || other.CompareTag("Shield"))
		{
			rbd2d.gravityScale = 0.0f;
			theBoxCollider.isTrigger = true;
		}
	}
	private void OnTriggerExit2D(Collider2D other)
	{
		if (other.CompareTag("Player") || other.CompareTag("Shield"))
		{
			rbd2d.gravityScale = 1f;
			theBoxCollider.isTrigger = false;
		}
	}
}
