/*
 * Each frame sends the shader the current music level and a tint, both read from bLorenzAttractor.
 * _time only accumulates elapsed seconds and is not passed to the material.
 */
using UnityEngine;

public class bPassFloatToShader : MonoBehaviour {
    public float _musicData;
    public float _time;
    public bool _audio2;

    // Use this for initialization
    void Start () {
        
    }
    
    // Update is called once per frame
    void Update () {
        _time += Time.deltaTime;
        
        if(_audio2) {
            // The second source gets a tenth of the first source's gain (300 against 3000). Both
            // add a 0.4 floor, so silence gives 0.4.
            _musicData = bLorenzAttractor.GetAverageSpectrumValueThisFrame2 () * 300f + 0.4f;
        }
        else {
            _musicData = bLorenzAttractor.GetAverageSpectrumValueThisFrame () * 3000f + 0.4f;
        }

        renderer.material.SetFloat("_MusicData", _musicData);
        renderer.material.SetColor("_Tint", bLorenzAttractor.GetColorThisFrame());
    }
}
