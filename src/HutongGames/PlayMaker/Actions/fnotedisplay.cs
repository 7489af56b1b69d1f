/*
 * Two actions that finish on entry. fAudioFade starts a one-second iTween fade of the source's
 * volume to zero at pitch 1. fAudioPlay plays its source only when GlobalData.g_gameStart is set.
 * Both call Finish in OnEnter without waiting for the audio.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions {
	[TooltipAttribute("I forgot to comment on this FSM action")]
	[ActionCategoryAttribute("Schemata")]
	public class fAudioFade : FsmStateAction {
		public  AudioSource audioSource ;
		public fAudioFade()
		{

		}
		public override void OnEnter()
		{
			iTween.AudioTo(audioSource.gameObject , 0.0f , 1.0f , 1.0f );
			
			Finish();
		}
		public override	void OnUpdate()
		{

		}
		public override	void OnExit()
		{

		}

	}


	
	[ActionCategoryAttribute("Schemata")]
	[Tooltip("Play an audio clip")]
	public class fAudioPlay : FsmStateAction {
		public  AudioSource audioSource ;

		public fAudioPlay()
		{
		}
		public override void OnEnter(){
			if(GlobalData.g_gameStart){
				audioSource.Play();
			}

			Finish();

			
		}

		
		public override	void OnUpdate()
		{
			
		}
		public override	void OnExit()
		{
			
		}



	}
}
