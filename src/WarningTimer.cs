/*
 * Counts a set time down, hides its object at zero, then resets for reuse.
 */
using UnityEngine;

public class WarningTimer : MonoBehaviour
{
    public float warningTimer;
    float warningTimerStore;

    void Start()
    {
        // Kept so each reactivation counts the full time again.
        warningTimerStore = warningTimer;
    }

    void Update()
    {
        warningTimer -= Time.deltaTime;
        if (warningTimer <= 0)
        {
            warningTimer = warningTimerStore;
            gameObject.SetActive(false);
        }
    }
}
