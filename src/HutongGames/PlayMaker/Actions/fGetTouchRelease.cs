/*
 * Checks whether any touch is still over a collider on the pick layers. It sends rayHitEvent for
 * the first touch whose ray hits, and rayNotHitEvent when there are no touches or none of them
 * hits. OnEnter finds the owner, logging and finishing if it is missing. It then runs the check
 * once and finishes, or leaves the check to OnUpdate every frame when everyFrame is set.
 */
using UnityEngine;



namespace HutongGames.PlayMaker.Actions{
	[ActionCategory("Schemata")]
	[Tooltip("Release hammer logic")]
	public class fGetTouchRelease : FsmStateAction {

		public FsmOwnerDefault gameObject;
		GameObject m_unityGameObj;
		public ParticleSystem particleSystem;

		public FsmEvent rayHitEvent;
		public FsmEvent rayNotHitEvent;
		public AudioSource noIntersectionSoundEffect;

		[Tooltip("Intersection detection only on this layer.")]
		[UIHint(UIHint.Layer)]
		public FsmInt[] intersectionLayerMask;

		[UIHint(UIHint.Layer)]
		[Tooltip("Pick only from these layers.")]
		public FsmInt[] layerMask;
		
		[Tooltip("Invert the mask, so you pick from all layers except those defined above.")]
		public FsmBool invertMask;

		public float distance;
        public bool everyFrame;

		
		void DoWork(){

			// With no touches there is nothing to raycast, so the not-hit event goes out at once.
			if ( Input.touchCount == 0){
				Fsm.Event (rayNotHitEvent);
				return;
			}

			for (int i = 0; i < Input.touchCount; i++) {
				Ray ray = Camera.main.ScreenPointToRay( Input.touches[i].position );
				RaycastHit hitInfo = new RaycastHit();
							
				// Only layerMask is used for this ray; the first touch that hits wins, and the
				// remaining touches are not tested.
				if (Physics.Raycast(ray, out hitInfo, distance, ActionHelpers.LayerArrayToLayerMask(layerMask, invertMask.Value))){
					Fsm.Event (rayHitEvent);
					return;
				}
			}

			// Reached only when at least one touch exists and none of their rays hit.
			Fsm.Event (rayNotHitEvent);
	
		}
		public override void OnEnter()
        {
		 	m_unityGameObj = Fsm.GetOwnerDefaultTarget(gameObject);
		 
            if (!m_unityGameObj)
            {
                Debug.LogError("fGetTouchPick: missing unity game object!");
                Finish();
                return;
            }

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
