/*
 * Passes the sine of speed-scaled elapsed time into the material's time float.
 */
using UnityEngine;

public class PinchExample : MonoBehaviour {
	public float time =0.0f;
	public float animationspeed = 1.0f;
	void Start () {
	
	}
	
	void Update () 
	{
		time +=Time.deltaTime*animationspeed;
		renderer.material.SetFloat("time",Mathf.Sin(time));
	}
}
