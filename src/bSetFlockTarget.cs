using UnityEngine;

public class bSetFlockTarget : MonoBehaviour {
	public Camera camera;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.touchCount > 0) {
			// Depth 0 gives the point on the camera plane, not in front of it.
			transform.position = camera.ScreenToWorldPoint(new Vector3(Input.touches[0].position.x, Input.touches[0].position.y, 0.0f));
		}
	}
}
