/*
 * When ActivateParticles is set, the next FixedUpdate puts the object back at its starting x and
 * y, restarts its particle system, pushes its rigidbody and clears the flag.
 */
using UnityEngine;

public class bTestParticles : MonoBehaviour {

	static float scale = 0.4f;
	public float XLowRange;
	public float YLowRange;
	public bool ActivateParticles;

	private Vector3 OriginPos;

	// Use this for initialization
	void Start () {

		ActivateParticles = false;
		OriginPos = gameObject.transform.position;

	}
	
	// Update is called once per frame
	void FixedUpdate () {

	if (ActivateParticles) {

			// The two-argument Vector3 sets z to 0, not to the starting z.
			gameObject.transform.position = new Vector3(OriginPos.x,OriginPos.y);
			gameObject.particleSystem.Stop ();

			gameObject.particleSystem.Play();

			Vector3 p = new Vector3(scale*XLowRange,YLowRange);
			rigidbody.AddForce(p);
		
			ActivateParticles = false;
		}

	}


}
