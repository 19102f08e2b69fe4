/*
 * Removes its object 0.362 seconds after its first Update. Update starts a new waiting coroutine
 * every frame, and the first one to finish destroys the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DestroyExplode : MonoBehaviour
{
    IEnumerator KillOnAnimationEnd()
    {
        yield return new WaitForSeconds(0.362f);
        Destroy(gameObject);
    }

    void Update()
    {
  
            StartCoroutine(KillOnAnimationEnd());
        
    }
}
