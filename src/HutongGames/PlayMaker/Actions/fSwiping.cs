/*
 * Each update sends eventClear when InputHandler.isSwipeDown() returns true and eventNotClear
 * otherwise, so one of the two events goes out in every frame while the state is active.
 */
using UnityEngine;



namespace HutongGames.PlayMaker.Actions{
	[Tooltip("I forgot to comment on this FSM action")]
	[ActionCategory("Schemata")]
	public class fSwiping : FsmStateAction {
		
		[RequiredField]
		[Tooltip("I dont know the purpose of this variable")]
		public FsmEvent eventClear;
		
		[RequiredField]
		[Tooltip("I dont know the purpose of this variable")]
		public FsmEvent eventNotClear;
		
		public override void OnEnter()
		{
		}
		
		public override void OnUpdate()
        {

			if ( InputHandler.isSwipeDown() ){
				Fsm.Event (eventClear);
			} else {
				Fsm.Event (eventNotClear);
			}
	
		}
		
		public override void OnExit()
		{
		}
	}
}
