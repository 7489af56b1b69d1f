/*
 * Sends triggerEvent when the chosen key is not held. The key is checked on entry, and on every
 * update when everyFrame is set; otherwise the action finishes after the entry check.
 */
using UnityEngine;



namespace HutongGames.PlayMaker.Actions{
	[Tooltip("Checks if a key is NOT pressed")]
	[ActionCategory("Schemata")]
	public class fGetKeyNotPressed : FsmStateAction {
	
		[RequiredField]
		public KeyCode key;
		
		[Tooltip("Triggers when key is NOT pressed")]
		public FsmEvent triggerEvent;
		
		[Tooltip("Repeat every frame while the state is active.")]
		public bool everyFrame;
		
		public override void OnEnter()
		{
			// Input.GetKey reports a held key, so the event fires in every checked frame the key
			// is up, not only on release.
			if (!Input.GetKey(key)) Fsm.Event(triggerEvent);
			
			if (!everyFrame) Finish();
		}
		
		public override void OnUpdate()
		{
			if (everyFrame){
				if (!Input.GetKey(key)){
					Fsm.Event(triggerEvent);
				}
			}
		}
		
		public override void OnExit()
		{
		}
		
	}
}
