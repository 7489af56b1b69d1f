/*
 * Holds collision true while its state is active and fires transit when the tracked touch ends.
 * The check rejects touchIndex -1 and any index at or past the current touch count before
 * Input.touches is read.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions {
	[TooltipAttribute("I forgot to comment on this FSM action")]
	[ActionCategoryAttribute("Schemata")]
	public class fButtonRelease : FsmStateAction {
		
		[TooltipAttribute("I dont know the purpose of this variable")]
		[RequiredFieldAttribute]
		public FsmOwnerDefault gameObject;
		public FsmBool collision;
		public FsmInt touchIndex;
		public FsmEvent transit;
		
		public fButtonRelease()
		{
		}
		
		public override void OnEnter()
		{
			collision.Value = true;

		}
		
		public override	void OnUpdate()
		{
			if(touchIndex.Value != -1 && touchIndex.Value < Input.touchCount
			   && Input.touches[touchIndex.Value].phase == TouchPhase.Ended){
				Fsm.Event(transit);
			}
        }
        
		public override	void OnExit()
		{
			collision.Value = false;
		}
		
	}
}
