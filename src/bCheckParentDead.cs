/*
 * Stops this object's particle system once the parent's particle system is no longer playing.
 */
using UnityEngine;

public class bCheckParentDead : MonoBehaviour
{
    void Update()
    {
        if (!transform.parent.gameObject.particleSystem.isPlaying)
        {
            gameObject.particleSystem.Stop();
        }
    }
}
