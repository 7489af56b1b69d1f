/*
 * Scales uniformly by baseScale plus the global average spectrum value times extraScale.
 */
using UnityEngine;

public class bScaleBySpectrum : MonoBehaviour {

	public float baseScale = 1.0f;
	public float extraScale = 10.0f;

	void Update()
	{
		float currScale = baseScale + GlobalData.g_averageSpectrumVal * extraScale;
		transform.localScale = new Vector3(currScale, currScale, currScale);
	}
}
