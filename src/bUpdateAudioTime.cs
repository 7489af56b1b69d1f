using UnityEngine;

public class bUpdateAudioTime : MonoBehaviour {

    private AudioSource audioSrc;

	// Use this for initialization
	private void Start () {
        audioSrc = GetComponent<AudioSource>();
        if (!audioSrc) Debug.LogError("UpdateAudioTime: script is not attached to AudioSource");
	}
	
	// Update is called once per frame
	private void Update () {
        // Stores playback progress as a fraction from 0 to 1 of the clip length.
        GlobalData.g_currAudioTime = this.audioSrc.time / this.audioSrc.clip.length;
	}
}
