using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// Despawn attack after specified amount of time

public class Despawn : MonoBehaviour
{
    /// <summary>
    /// Seconds after Start before this object is destroyed.
    /// </summary>
    public float time;

    private void Start() 
    {
        // Async attack (destroys after specified amount of seconds has passed)
        StartCoroutine(Destroy());
    }

    private IEnumerator Destroy()
    {
        yield return new WaitForSeconds(time);
        if(gameObject != null)
        {
            // Only an object that is active at that moment is destroyed. An inactive one is left
            // in place.
            if(gameObject.activeSelf)
            {
                // Destroys object after a time threshold
                Destroy(gameObject);
            }
        }
    }
}
