/*
 * Starts the background music source playing each time the state is entered. The action never
 * calls Finish and does no per-frame work.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	
	[ActionCategory("Schemata")]
	[Tooltip("I forgot to comment on this FSM action")]
	public class fAudioRewind: FsmStateAction
	{
		[RequiredField]
		public AudioSource sourceBGM;

		[RequiredField]
		public bool IsRewind;

		public override void OnEnter()
		{      
			sourceBGM.Play();
		}
		
		public override void OnUpdate()
		{
			
		}

		public override void OnExit()
		{
       
		}
	}
}
