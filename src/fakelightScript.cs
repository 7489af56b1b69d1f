/*
 * Spawns a ring of sprite copies around an offset point and stretches each one with a spectrum
 * sample. Start places resolution copies of prefab, spaced evenly from startingAngle, each rotated
 * about z by its angle. Update sets their scales every frame from GlobalData.g_spectrumSamples,
 * one sample per light.
 */
using UnityEngine;
using System;

public class fakelightScript : MonoBehaviour {
    public float startingAngle;
    private float m_deltaAngle;
    public Vector3 offset;
    public GameObject prefab;
    public GameObject[] ArrayOfFakeLights;
    

    public float 
        scaleClamp = 10,
        radius = 0.9f,
        minScaleX = 0.1f,
        minScaleY = 0.2f,
        internalScaleX = 3f,
        internalScaleY = 6f,
        endingAngle = 360;

    public int resolution = 64;

    private Vector3 tempVec = new Vector3();
	

	// Use this for initialization
	void Start () {

		Vector3 pos = new Vector3 (0, 0, 0);
		
            ArrayOfFakeLights = new GameObject[resolution];
            // The range is divided by resolution, not resolution - 1. From 0 to 360 with 64 lights
            // the step is 5.625°, the last light sits at 354.375°, and no two coincide.
            m_deltaAngle = (endingAngle - startingAngle) / resolution;
            float curangle = startingAngle;
            for (int i = 0; i < resolution; i++) {
                
                ArrayOfFakeLights[i] = (GameObject)Instantiate(prefab, pos, Quaternion.identity);
                
                ArrayOfFakeLights[i].SetActive(true);
			
                // Copies become siblings of this object, not its children.
                ArrayOfFakeLights[i].transform.parent = transform.parent;
			
			
                // Colours are random per light, with each channel between 0.6 and 1 and alpha
                // between 0.3 and 0.6.
                ArrayOfFakeLights[i].GetComponent<UISprite>().color = new Color(UnityEngine.Random.Range(0.6f, 1f),
                                                                   UnityEngine.Random.Range(0.6f, 1f),
                                                                   UnityEngine.Random.Range(0.6f, 1f),
                                                                   UnityEngine.Random.Range(0.3f, 0.6f));
			

                ArrayOfFakeLights[i].transform.localScale = new Vector3(1f, 1f, 1f);
                float x = Mathf.Cos(Mathf.Deg2Rad * curangle);
                float y = Mathf.Sin(Mathf.Deg2Rad * curangle);
                // Position is set in world space after parenting, so offset is a world point.
                ArrayOfFakeLights[i].transform.position = offset + new Vector3(x*radius, y*radius, 0);
                ArrayOfFakeLights[i].transform.Rotate(new Vector3(0f, 0f, curangle));
                curangle += m_deltaAngle;
			
            }
		
	}
	
	// Update is called once per frame
	void Update () {
		for (int i = 0; i < resolution; i++) {
            // Index i needs g_spectrumSamples to hold at least resolution entries.
            float curscale = Mathf.Abs(GlobalData.g_spectrumSamples[i]);
            // Only width is clamped, to 0…scaleClamp; height grows freely. A sample of 0.5 gives x
            // = 0.1 + 1.5 = 1.6 and y = 0.2 + 3 = 3.2.
            tempVec.x = Mathf.Clamp(minScaleX + curscale * internalScaleX,0f,scaleClamp);
            tempVec.y = minScaleY + curscale * internalScaleY;
            tempVec.z = 1f;
            ArrayOfFakeLights[i].transform.localScale = tempVec;
			
		}
	}
}
