using UnityEngine;

/// <summary>
/// The Update method is empty.
/// </summary>
public class bShellSelfDisableCollider : MonoBehaviour {
	
	// Update is called once per frame
	void Update () {
	
	}
}
