/*
 * Moves an indicator across the screen by the global audio time. The position eases toward the
 * real value instead of jumping.
 */
using UnityEngine;

public class bSetProgressIndicatorPosition : MonoBehaviour {
	private float screenLeftX;

	public float targetScreenWidth = 2048.0f;
	
	private Vector3 tempPos = new Vector3();
	private float currAudioTimeChaser;
	// Use this for initialization
	void Awake()	
	{
		tempPos = transform.localPosition;
		
		screenLeftX = -targetScreenWidth;
	}

	// Update is called once per frame
	void Update()	
	{
		// Exponential chase at rate 10 per second. At 60 fps each frame closes about a sixth of
		// the gap.
		currAudioTimeChaser += (GlobalData.g_currAudioTime - currAudioTimeChaser) * 10.0f * Time.deltaTime;
		tempPos.x = screenLeftX + (currAudioTimeChaser * (targetScreenWidth * 2.0f));
		transform.localPosition = tempPos;
	}
}
