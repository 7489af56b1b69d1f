using UnityEngine;

public class FlyParticleToTarget : MonoBehaviour {
	public Transform[] spawnLocs;
	public AllocatedParticles alloctedParticles;
	// Use this for initialization
	void Awake () {
		// Overwrites any inspector value in Awake. It requires an object named "particle
		// container" with AllocatedParticles.
		alloctedParticles = GameObject.Find("particle container").GetComponent<AllocatedParticles> ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
