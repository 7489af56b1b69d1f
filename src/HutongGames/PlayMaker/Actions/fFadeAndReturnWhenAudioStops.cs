/*
 * Finishes the state once the audio source's playback time comes within two frames of the clip's
 * end, checked on every update.
 */
using UnityEngine;


namespace HutongGames.PlayMaker.Actions{
	[ActionCategory("Schemata")]
	[Tooltip("Hackish way to end the level")]
	public class fFadeAndReturnWhenAudioStops : FsmStateAction {
		
		public AudioSource audio;
		
		
		
		public override void OnEnter()
		{
			
		}
		
		public override void OnUpdate()
		{
			// Allows two frames of slack: with 0.016 s frames on a 60 s clip, it finishes once
			// time reaches 59.968 s.
			if (audio.time >= audio.clip.length - Time.deltaTime*2) {
				Debug.Log ("music ended");
				Finish ();
			}
		}
		
		public override void OnExit()
		{
		}
		
	}
}
