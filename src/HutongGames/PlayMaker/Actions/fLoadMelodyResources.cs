/*
 * On entering the state, calls LoadMelodyNoteEvents.Load with the level number set in the
 * inspector, then finishes at once.
 */
using UnityEngine;



namespace HutongGames.PlayMaker.Actions{
	[ActionCategory("Schemata")]
	public class fLoadMelodyResources : FsmStateAction {
	
		public int _whichLevel = 1;
		
		public override void OnEnter()
		{

			LoadMelodyNoteEvents.Load (_whichLevel);
		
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
