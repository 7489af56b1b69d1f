/*
 * On entering the state, sets a particle system's emission flag from wantEnable, starts or stops
 * the system to match, and finishes at once.
 */
using UnityEngine;



namespace HutongGames.PlayMaker.Actions{
	[ActionCategory("Schemata")]
	[Tooltip("Enable or disable particle system")]
	public class fEnableParticleSystem : FsmStateAction {


		[RequiredField]
		[Tooltip("Unity particle system")]
		public ParticleSystem particleSystem;

		[RequiredField]
		[Tooltip("Enable particle emission or not?")]
		public bool wantEnable;

		public override void OnEnter()
		{

			particleSystem.enableEmission = wantEnable;


			// Reads the flag back after setting it; the isPlaying checks keep Play and Stop from
			// running on a system that is already in that state.
			if (particleSystem.enableEmission) {
				if (!particleSystem.isPlaying) {
					particleSystem.Play ();
				}
			} else {
				if (particleSystem.isPlaying) {
					particleSystem.Stop ();
				}
			}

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
