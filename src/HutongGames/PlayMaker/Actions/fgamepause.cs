/*
 * On entering the state, copies the IsGamePause FSM bool into the static GlobalData.g_gamePause,
 * then finishes at once.
 */
using UnityEngine;



namespace HutongGames.PlayMaker.Actions{
	[Tooltip("I forgot to comment on this FSM action")]
	[ActionCategory("Schemata")]
	public class fgamepause : FsmStateAction {
		
		[Tooltip("Total Number of column")]
		[RequiredField]
		public FsmBool IsGamePause;

		
		public override void OnEnter()
		{
		 	// Both branches write the flag, so it always ends up equal to IsGamePause.
		 	if (IsGamePause.Value == true) {
				GlobalData.g_gamePause = true;

			} else {
				GlobalData.g_gamePause = false;

			}
			Finish();

		}
		
		public override void OnUpdate()
		{

		}
		
		public override void OnExit()
		{
			
		}
		
	}
}
