/*
 * While the game is running and not paused, sets the z rotation directly from the global audio
 * time, so the angle follows the music rather than frame time.
 */
using UnityEngine;

public class bRootRotate : MonoBehaviour 
{
	public int denom;
	// Use this for initialization
	void Start ()	
	{
		if(denom == 0)
			denom = 1;
	}

	// Update is called once per frame
	void Update ()	
	{
		if (!GlobalData.g_gameStart || GlobalData.g_gamePause)
		{
			return;
		}
		
		transform.rotation = Quaternion.identity;
		transform.localRotation = Quaternion.identity;
		
		// Start replaces a denom of 0 with 1. For example, 2 revolutions with denom 4 gives 180
		// degrees per second.
		float degreesPerSecond = ((360.0f) * GlobalData.GetTotalRevolution())/denom;
		
		float currRotation = GlobalData.g_currAudioTime * degreesPerSecond;
		
		transform.Rotate(0.0f, 0.0f, currRotation);
	}
}
