/*
 * Applies the volume saved under the GlobalVolume preference to an AudioSource, using 1 when
 * nothing is stored. Playback can start once that volume is set.
 */
using UnityEngine;

public class bReadVolumeFromPlayerPrefs : MonoBehaviour 
{
	public bool playOnStart;
	
	public void SetVolumeDirectly(ref AudioSource audioSource)
	{
		audioSource.volume = PlayerPrefs.GetFloat("GlobalVolume", 1.0f);
	}

	// Use this for initialization
	void Start()	
	{
		GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("GlobalVolume", 1.0f);
		
		if(playOnStart)
		{
			GetComponent<AudioSource>().Play();
		}
	}

}
