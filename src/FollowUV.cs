/*
 * Scrolls the texture on this object's mesh by its world x position, which gives the background a
 * parallax effect.
 */
using UnityEngine;

public class FollowUV : MonoBehaviour {

    public float parralax;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        MeshRenderer theMesh = GetComponent<MeshRenderer>();
        Material myMaterial = theMesh.material;
        Vector2 offset = myMaterial.mainTextureOffset;
        // Example: x 20, localScale.x 2 and parralax 4 give an offset of 2.5. A larger parralax
        // scrolls the texture more slowly.
        offset.x = transform.position.x / transform.localScale.x / parralax;

        myMaterial.mainTextureOffset = offset;


    }
}
