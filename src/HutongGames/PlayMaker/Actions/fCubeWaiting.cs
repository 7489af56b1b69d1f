/*
 * Lets one finger claim this state and keeps a particle system playing while any touch is over a
 * collider. It raycasts from each touch against the masked layers. OnEnter first copies wantEnable
 * into the emission flag. It then calls DoWork once and finishes, or leaves OnUpdate to call
 * DoWork every frame when everyFrame is set. A claimed finger is marked in
 * bGlobalVariables.fingerIndexTable, the table fGetTouchPick also checks, and its fingerId is
 * written to the FSM int "fingerIndex".
 */
using UnityEngine;



namespace HutongGames.PlayMaker.Actions{
	[ActionCategory("Schemata")]
	[Tooltip("Pick ray from touch position")]
	public class fCubeWaiting : FsmStateAction {

		public FsmEvent rayHitEvent;
		public Material _warm;
		public Material _cool;

		public AudioSource[] switchSoundEffects;


		[Tooltip("Pick only from these layers.")]
		[UIHint(UIHint.Layer)]
		public FsmInt[] layerMask;
		
		[Tooltip("Invert the mask, so you pick from all layers except those defined above.")]
		public FsmBool invertMask;

		public float distance;
        public bool everyFrame;

		/// <summary>
		/// Set by DoWork when any touch's ray hits in the current call; it decides at the end of
		/// DoWork whether to play or stop the particle system.
		/// </summary>
		bool turnon_particles = false;

		[RequiredField]
		[Tooltip("Unity particle system")]
		public ParticleSystem particleSystem;

		[RequiredField]
		[Tooltip("Enable particle emission or not?")]
		public bool wantEnable;

		int m_touchIndex;

		void DoWork(){
			
			// Reset on each call, so the flag only reflects touches seen in this frame.
			turnon_particles = false;
			
			for (int i = 0; i < Input.touchCount; i++) {
				Ray ray = Camera.main.ScreenPointToRay( Input.touches[i].position );
				RaycastHit hitInfo = new RaycastHit();
				
				if (Physics.Raycast(ray, out hitInfo, distance, ActionHelpers.LayerArrayToLayerMask(layerMask, invertMask.Value))){
					turnon_particles = true;

					if (Input.touches[i].phase == TouchPhase.Began) {
							int fingerId = Input.GetTouch (i).fingerId;
							// The table is indexed by fingerId, so a finger already claimed here
							// or by another action cannot send the event again.
							bool owned = bGlobalVariables.fingerIndexTable [fingerId];
							
							if (!owned) {
								bGlobalVariables.fingerIndexTable [fingerId] = true;
								this.Fsm.GetFsmInt ("fingerIndex").Value = fingerId;
								Fsm.Event (rayHitEvent);
								// Returning right after the claim skips the particle update at the
								// end of DoWork for this call.
								return;
							} 
							
					} else if (Input.touches [i].phase == TouchPhase.Ended) {
						if (particleSystem.isPlaying) {
							particleSystem.Stop ();
						}
					} 
				} 

			}

			// The emission flag set in OnEnter picks the branch: with emission on, a stopped
			// system is started; with it off, a playing system is stopped.
			if (turnon_particles) {
				if (particleSystem.enableEmission) {
					if (!particleSystem.isPlaying) {
						particleSystem.Play ();
					}
				} else {
					if (particleSystem.isPlaying) {
						particleSystem.Stop ();
					}
				}
			}


		}
		public override void OnEnter()
        {
		 
		 particleSystem.enableEmission = wantEnable;
		 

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
