/*
 * Toggles a piece between the _warm and _cool shared materials when a touch ends over it. Every
 * touch is checked every frame with an unlimited-distance raycast on the masked layers.
 */
using UnityEngine;



namespace HutongGames.PlayMaker.Actions{
	[Tooltip("I forgot to comment on this FSM action")]
	[ActionCategory("Schemata")]
	public class fSwitchDetection : FsmStateAction {

		public Material _warm;
		public Material _cool;


		[Tooltip("Pick only from these layers.")]
		[UIHint(UIHint.Layer)]
		public FsmInt[] layerMask;
		
		[Tooltip("Invert the mask, so you pick from all layers except those defined above.")]
		public FsmBool invertMask;


		
		public override void OnEnter()
		{
		}
		
		public override void OnUpdate()
		{
			 
		   for (int i = 0; i < Input.touchCount; i++) {

				if (Input.touches[i].phase == TouchPhase.Ended){
					
					Ray ray = Camera.main.ScreenPointToRay( Input.touches[i].position );
					RaycastHit hitInfo;
					
					if (Physics.Raycast(ray, out hitInfo, Mathf.Infinity, ActionHelpers.LayerArrayToLayerMask(layerMask, invertMask.Value)) ){
						
						// Only pieces at a y of exactly 1 switch; any other height, however close,
						// fails this exact float comparison.
						if (hitInfo.collider.gameObject.transform.position.y == 1f){
							// Any material other than _warm counts as cool, so such an object
							// becomes _warm.
							if (hitInfo.collider.gameObject.renderer.sharedMaterial == _warm) {
								hitInfo.collider.gameObject.renderer.sharedMaterial = _cool;
							} else {
								hitInfo.collider.gameObject.renderer.sharedMaterial = _warm;
							}
						}
						
					}
					
				} 
				
			} 
			


			
		}
		
		public override void OnExit()
		{
		}
	}
}
