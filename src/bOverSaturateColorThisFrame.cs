using UnityEngine;

public class bOverSaturateColorThisFrame : MonoBehaviour {
    public Color baseColor;
    public float scale;

    // Use this for initialization
    void Start () {
        
    }
    
    // Update is called once per frame
    void Update () {
        // Tint grows with this frame's average spectrum, so silence gives baseColor and louder
        // frames push past it.
        var color = baseColor + (baseColor * bLorenzAttractor.GetAverageSpectrumValueThisFrame () * scale);
        // Alpha is forced back to 1 because the scaled sum also scales alpha.
        color.a = 1.0f;
        renderer.material.SetVector("_TintColor", color);
    }
}
