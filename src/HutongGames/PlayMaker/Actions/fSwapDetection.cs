/*
 * Swaps the positions of two pieces when two fingers touch them and at least one finger lifts.
 * Each frame it checks for exactly two touches and raycasts both against the layer mask with no
 * distance limit. If the rays hit objects with different names, their transforms' positions are
 * exchanged.
 */
using UnityEngine;



namespace HutongGames.PlayMaker.Actions{
	[ActionCategory("Schemata")]
	[Tooltip("Swap detection test. Checks every frame")]
	public class fSwapDetection : FsmStateAction {

		public GameObject key1;
		public GameObject key2;
		public GameObject key3;
		public GameObject key4;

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
	
			if (Input.touchCount == 2){
				// Three cases count: the first touch ended while the second is stationary, the
				// reverse, or both ended; a second finger that is still moving blocks the swap.
				if ( (Input.touches[0].phase == TouchPhase.Ended && Input.touches[1].phase == TouchPhase.Stationary) ||
				    (Input.touches[0].phase == TouchPhase.Stationary && Input.touches[1].phase == TouchPhase.Ended) ||
				    (Input.touches[0].phase == TouchPhase.Ended && Input.touches[1].phase == TouchPhase.Ended)){
			
					Ray ray1 = Camera.main.ScreenPointToRay( Input.touches[0].position );
					Ray ray2 = Camera.main.ScreenPointToRay( Input.touches[1].position );

					RaycastHit hitInfo1, hitInfo2;

					// Objects are compared by name, so two distinct objects that share a name are
					// not swapped.
					if (Physics.Raycast(ray1, out hitInfo1, Mathf.Infinity, ActionHelpers.LayerArrayToLayerMask(layerMask, invertMask.Value)) &&
							Physics.Raycast(ray2, out hitInfo2, Mathf.Infinity, ActionHelpers.LayerArrayToLayerMask(layerMask, invertMask.Value)) &&
							hitInfo1.collider.gameObject.name != hitInfo2.collider.gameObject.name){

						// The first position is saved before it is overwritten, so the second
						// object can take it.
						Vector3 tempPos = hitInfo1.collider.gameObject.transform.position;
						
						hitInfo1.collider.gameObject.transform.position = hitInfo2.collider.gameObject.transform.position;

						hitInfo2.collider.gameObject.transform.position = tempPos;

					}

				}

			}

		}
		
		public override void OnExit()
		{
		}
	}
}
