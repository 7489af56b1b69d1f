/*
 * Each frame, tints the material with the attractor's color for this frame, brightened by the
 * current music level.
 */
using UnityEngine;

public class bAssignLorenzColorThisFrame : MonoBehaviour
{
    public bool _flipColors = false;
    public float _factor = 1.0f;

    void Start()
    {
    }

    void Update()
    {
        // With _factor 1 and an average spectrum value of 0.01, the multiplier is 1 + 1.2 = 2.2.
        if (_flipColors)
            renderer.material.SetVector("_TintColor", (_factor + bLorenzAttractor.GetAverageSpectrumValueThisFrame() * 120.0f) * bLorenzAttractor.GetFlippedColorThisFrame());
        else
            renderer.material.SetVector("_TintColor", (_factor + bLorenzAttractor.GetAverageSpectrumValueThisFrame() * 120.0f) * bLorenzAttractor.GetColorThisFrame());
    }
}
