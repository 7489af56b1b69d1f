/*
 * Sets Unity's target frame rate on request. Set returns false for any rate.
 */
using UnityEngine;

public class bSetTargetFrameRate : MonoBehaviour 
{
	public bSetTargetFrameRate()
	{

	}
	
	public bool Set(int _frameRate)
	{
		Application.targetFrameRate = _frameRate;
		return false;
	}
}
