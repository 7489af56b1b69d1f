/*
 * Removes this object as soon as a collider tagged Player enters its trigger.
 */
using UnityEngine;

public class HatGuyDiamond : MonoBehaviour
{
	void OnTriggerEnter(Collider collider) {
		if (collider.tag == "Player") {
			// destroy this item
			Destroy(gameObject);
		}
	}
}
