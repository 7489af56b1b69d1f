using UnityEngine;

public class HatGuyCameraFollow : MonoBehaviour
{
	// The target we are following
	public Transform target;
	// smoothing
	public float smoothTime = 0.5f;
	// The distance in the x-z plane to the target
	public float distance = 5.0f;
	
	private Transform _transform;
	private Vector3 _smoothVelocity;
	
	// Use this for initialization
	void Start() 
	{
		_transform = transform;
		
		// Falls back to the first object tagged Player. If none exists, target stays null and
		// Update never moves the camera.
		if (target == null) {
			GameObject go = GameObject.FindWithTag("Player");
			if (go != null) {
				target = go.transform;
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (target != null) {			
			// calculate end position
			Vector3 end = target.position;
			// Only z is offset, so the camera keeps the player's x and y. With distance 5 and the
			// player at z 0, it settles at z -5.
			end.z -= distance;
			
			// damp position
			_transform.position = Vector3.SmoothDamp(_transform.position, end, ref _smoothVelocity, smoothTime);
		}
	}
}
