using UnityEngine;

public class AllocatedParticles : MonoBehaviour {
	/// <summary>
	/// Filled in the inspector. FlyParticleToTarget reaches this through the object named "particle
	/// container".
	/// </summary>
	public GameObject[] ArrayOfParticles;
	
	// Update is called once per frame
	void Update () {
	
	}
}
