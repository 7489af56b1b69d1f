/*
 * Places one ripple at each active touch's world position and emits from it while the touch has
 * begun, is moving or is resting. With no touches every ripple stops emitting. Ripples take their
 * colour from GlobalData.g_colorFromInput.
 */
using UnityEngine;

public class bTouchRippleController : MonoBehaviour {

	public GameObject[] ripples;
	public GameObject decorativeRipple;

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {
	
		if (Input.touchCount == 0) {
			foreach(GameObject ripple in ripples) {
				ripple.particleSystem.enableEmission = false;
			}
		} else {
			// Touch i drives ripples[i], so the array needs at least as many entries as there are
			// touches. Ripples past the touch count keep their previous state.
			for(int i = 0; i < Input.touchCount; i ++) {
						ripples[i].particleSystem.enableEmission = 
							Input.touches[i].phase == TouchPhase.Began 
						|| Input.touches[i].phase == TouchPhase.Moved
						|| Input.touches[i].phase == TouchPhase.Stationary;

                ripples[i].transform.position = UICamera.currentCamera.ScreenToWorldPoint(Input.touches[i].position);
						ripples[i].particleSystem.startColor = GlobalData.g_colorFromInput;
				}
		}

		decorativeRipple.particleSystem.startColor = GlobalData.g_colorFromInput;

	}
}
