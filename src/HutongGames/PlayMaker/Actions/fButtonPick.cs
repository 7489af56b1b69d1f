/*
 * Waits until a touch lands on the owner object, then records which touch it was and where, and
 * raises pickEvent. OnEnter clears isPicked and sets touchIndex to -1, meaning no touch yet.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions {
	[TooltipAttribute("I forgot to comment on this FSM action")]
	[ActionCategoryAttribute("Schemata")]
	public class fButtonPick : FsmStateAction {
		private GameObject m_unityGameObj;

		[TooltipAttribute("I dont know the purpose of this variable")]
		[RequiredFieldAttribute]
		public FsmOwnerDefault gameObject;
		public FsmBool isPicked;
		public FsmInt touchIndex;
		public FsmEvent pickEvent;

		public FsmFloat touchX;
		public FsmFloat touchY;
		
		public fButtonPick()
		{
		}
		
		public override void OnEnter()
		{
			m_unityGameObj = Fsm.GetOwnerDefaultTarget(gameObject);
			if(!m_unityGameObj)
			{
				Debug.LogError("fButtonPick: missing unity game object!");
				Finish();
				return;
			}
			
			isPicked.Value = false;
			touchIndex.Value = -1;
		}
		
		public override	void OnUpdate()
		{
			for(int count = Input.touchCount, j = 0; j < count; ++j)
			{
			
				Ray ray = Camera.main.ScreenPointToRay(Input.touches[j].position); 
				RaycastHit hit = new RaycastHit();
				// Each touch overwrites isPicked, so after the loop it holds the result for the
				// last touch tested. The check below also requires the hit collider to be the
				// owner itself, not just another object on its layer.
				isPicked.Value = Physics.Raycast(ray, out hit, Mathf.Infinity, 1 << m_unityGameObj.layer); 
				if (isPicked.Value && hit.collider.gameObject == m_unityGameObj)
				{	
					
					touchIndex.Value = j;
					touchX.Value = Input.touches[j].position.x;
					touchY.Value = Input.touches[j].position.y;
					
					Fsm.Event(pickEvent);	
				}
			}
		}
		public override	void OnExit()
		{ 

		}
		
		
	}
}
