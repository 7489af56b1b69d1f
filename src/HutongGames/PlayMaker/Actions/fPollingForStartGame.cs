/*
 * Finishes on its first update after the state is entered, so this action ends one frame after
 * entry and does nothing else.
 */
using UnityEngine;



namespace HutongGames.PlayMaker.Actions{
	[ActionCategory("Schemata")]
	public class fPollingForStartGame : FsmStateAction {
		
		public FsmOwnerDefault gameObject;
		private GameObject m_unityGameObj;
		
		public override void OnEnter()
		{
			
			
		}
		
		public override void OnUpdate()
		{
			Finish();
			
		}
		
		public override void OnExit()
		{
		}
		
	}
}
