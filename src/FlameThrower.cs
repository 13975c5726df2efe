using UnityEngine;
using System.Collections;

/// <summary>
/// The machine's fire: its renderer shows only while a burst runs.
/// </summary>
public class FlameThrower : MonoBehaviour
{
    public void activate(float seconds)
    {
        // A new burst replaces a running one, so the fire stays on for the full new time.
        StopAllCoroutines();
        StartCoroutine(burst(seconds));
    }

    private IEnumerator burst(float seconds)
    {
        renderer.enabled = true;
        yield return new WaitForSeconds(seconds);
        renderer.enabled = false;
    }
}
