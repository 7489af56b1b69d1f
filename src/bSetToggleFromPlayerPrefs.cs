/*
 * Checks the toggle when the stored GlobalVolume is zero or below. With nothing stored the value
 * is 1, so the toggle is unchecked.
 */
using UnityEngine;

public class bSetToggleFromPlayerPrefs : MonoBehaviour 
{
	public bSetToggleFromPlayerPrefs()
	{

	}

	// Use this for initialization
	void Start () 
	{
		GetComponent<UIToggle>().value = PlayerPrefs.GetFloat("GlobalVolume", 1.0f) <= float.Epsilon;
	}
}
