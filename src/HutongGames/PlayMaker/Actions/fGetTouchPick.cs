/*
 * Handles touches on pickable pieces. A downward drag over a collider claims the finger and sends
 * rayHitEvent. A touch that ends over a collider plays a random switch sound and flips the hit
 * object's shared material between _warm and _cool. A claim marks the finger in
 * bGlobalVariables.fingerIndexTable, which fITweenMoveBy clears when its drag ends. It also stores
 * the fingerId in the FSM int "touchIndex", which fITweenMoveBy reads on entry. DoWork runs once
 * on entry or, with everyFrame, on every update.
 */
using UnityEngine;



namespace HutongGames.PlayMaker.Actions{
	[ActionCategory("Schemata")]
	[Tooltip("Pick ray from touch position")]
	public class fGetTouchPick : FsmStateAction {

		public FsmEvent rayHitEvent;
		public Material _warm;
		public Material _cool;

		public AudioSource[] switchSoundEffects;

		[UIHint(UIHint.Layer)]
		[Tooltip("Pick only from these layers.")]
		public FsmInt[] layerMask;
		
		[Tooltip("Invert the mask, so you pick from all layers except those defined above.")]
		public FsmBool invertMask;

		public float distance;
        public bool everyFrame;

		int m_touchIndex;
		void DoWork(){
			
			// Returns on the first claim, so at most one finger is claimed per call and any later
			// touches wait for the next frame.
			for (int i = 0; i < Input.touchCount; i++) {
				

				if (Input.touches [i].phase == TouchPhase.Began || Input.touches [i].phase == TouchPhase.Moved) {

					// Only a touch moving down by more than 5 pixels claims a piece; this is what
					// separates a drag from a tap.
					if (Input.touches [i].deltaPosition.y < -5f) {
						Ray ray = Camera.main.ScreenPointToRay( Input.touches[i].position );
						RaycastHit hitInfo = new RaycastHit();
						if (Physics.Raycast(ray, out hitInfo, distance, ActionHelpers.LayerArrayToLayerMask(layerMask, invertMask.Value))){
							int fingerId = Input.GetTouch (i).fingerId;
							// A finger already marked in the shared table is passed over, which
							// keeps two actions from claiming the same finger.
							bool owned = bGlobalVariables.fingerIndexTable [fingerId];
							
							if (!owned) {
								bGlobalVariables.fingerIndexTable [fingerId] = true;
								this.Fsm.GetFsmInt ("touchIndex").Value = fingerId;
								Fsm.Event (rayHitEvent);
								return;
							}
							
						}
					}
					
				} else if (Input.touches [i].phase == TouchPhase.Ended) {
				
					Ray ray = Camera.main.ScreenPointToRay( Input.touches[i].position );
					RaycastHit hitInfo = new RaycastHit();

					if (Physics.Raycast(ray, out hitInfo, distance, ActionHelpers.LayerArrayToLayerMask(layerMask, invertMask.Value))){
						// Random.Range with int bounds excludes the upper one, so r is 0, 1 or 2,
						// and switchSoundEffects needs at least three entries.
						int r = Random.Range (0, 3);
						if (!switchSoundEffects [r].isPlaying) {
							switchSoundEffects [r].Play ();
						}

						// Any material other than _warm counts as cool, so the first tap on an
						// object with some third material sets it to _warm.
						if (hitInfo.collider.gameObject.renderer.sharedMaterial == _warm) {
							hitInfo.collider.gameObject.renderer.sharedMaterial = _cool;
						} else {
							hitInfo.collider.gameObject.renderer.sharedMaterial = _warm;
						}
					}

				}
				
			}
			
			
		}
		public override void OnEnter()
        {
            if (!everyFrame)
            {
                DoWork();
                Finish();
            }
		}
		
		public override void OnUpdate()
        {
            if (everyFrame)
            {
                DoWork();
            }
		}
		public override void OnExit()
	    {
		 
		}
		
	}
}
