/*
 * Starts with the Bumped Diffuse shader, then each frame pushes dissolve and rim settings to the
 * material and switches it to the Custom/DissolveForceField shader. The slice amount counts down
 * and repeats.
 */
using UnityEngine;

public class bDissolveEffect : MonoBehaviour
{
    public float _defaultSliceAmount;
    public float _defaultReflectPower;
    public Color _defaultHoloColor = new Color(0.0f, 0.0f, 0.0f, 1.0f);
    public Color _defaultRimColor = new Color(0.0f, 0.0f, 0.0f, 1.0f);
    public float _defaultRimPower = 1.0f;
    public float _MagicNumber = 0.1f;

	void Start ()
    {
        renderer.material.shader = Shader.Find("Bumped Diffuse");
	}
	
	void Update ()
    {
        renderer.material.SetColor("_HoloColor", _defaultHoloColor);
        renderer.material.SetColor("_RimColor", _defaultRimColor);
        renderer.material.SetFloat("_RimPower", _defaultRimPower);
        // The slice value is written before this frame's decrement, so the material always shows
        // the previous frame's amount.
        renderer.material.SetFloat("_SliceAmount", _defaultSliceAmount);
        renderer.material.SetFloat("_ReflectPower", _defaultReflectPower);

        if (_defaultSliceAmount > 0.0f)
        {
            // The amount falls by 0.1 per second. With the default _MagicNumber of 0.1, each cycle
            // lasts about 1 second before it resets.
            _defaultSliceAmount -= 0.1f * Time.deltaTime;
        }
        else
        {
            _defaultSliceAmount = _MagicNumber;
        }

        renderer.material.shader = Shader.Find("Custom/DissolveForceField");
    }
}
