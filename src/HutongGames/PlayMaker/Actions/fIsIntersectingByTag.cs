/*
 * Once the owner is at ground height, tests whether any object with the given tag lies inside the
 * owner's collider bounds. It sends triggerEvent and sets storeResult on a hit, or sends
 * triggerNotEvent otherwise. The tagged objects are found once in OnEnter, so objects tagged later
 * are not seen, and destroyed ones are skipped as null.
 */
using UnityEngine;



namespace HutongGames.PlayMaker.Actions{
	[ActionCategory("Schemata")]
	[Tooltip("Intersection test")]
	public class fIsIntersectingByTag : FsmStateAction {
		
		[RequiredField]
		[Tooltip("who owns this state")]
		public FsmOwnerDefault gameObject;

		[Tooltip("triggers when there is intersection")]
		public FsmEvent triggerEvent;

		[Tooltip("triggers when there is no intersection")]
		public FsmEvent triggerNotEvent;
		
		public FsmBool storeResult;

		[RequiredField]
		public string gameObjTag;

		GameObject m_unityGameObj;

		GameObject[] m_allGameObjects;
		
		public override void OnEnter()
		{
			
			m_unityGameObj = Fsm.GetOwnerDefaultTarget(gameObject);
			
			if (!m_unityGameObj){
				Debug.LogError("fIsNearGround: missing unity game object!");
				Finish();
				return;
			}
			
			// Cleared on entry, so a true result can only come from this state's own check.
			storeResult.Value = false;
			
			m_allGameObjects = GameObject.FindGameObjectsWithTag (gameObjTag);

		}
		
		public override void OnUpdate()
		{

			// Nothing is tested and no event is sent until the owner's y drops below 0.01.
			if (m_unityGameObj.transform.position.y < 0.01f){
				int intersects = 0;
				for (int i = 0; i < m_allGameObjects.Length; i++){
					
					if (m_allGameObjects[i] == null) continue;
					
					// Only each object's pivot position is tested against the axis-aligned bounds,
					// not its full shape; the first match ends the loop.
					if ( m_unityGameObj.collider.bounds.Contains(m_allGameObjects[i].transform.position)){
						intersects++;
						break;
					}
					
				}
				
				if (intersects > 0){
					storeResult.Value = true;
					Fsm.Event (triggerEvent);
				}
				else{
					Fsm.Event (triggerNotEvent);
				}
			}
			
			
		}
		
		public override void OnExit()
		{
		}
		
	}
}
