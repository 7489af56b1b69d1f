/*
 * Turns on this particle system's emission once the game has started, and keeps setting it on
 * every frame after that.
 */
using UnityEngine;

public class bDiscoBallSparklesEnabler : MonoBehaviour
{
    void Awake()
    {
    }

    void Update()
    {
        if (GlobalData.g_gameStart)
        {
            particleSystem.enableEmission = true;
        }
    }
}
