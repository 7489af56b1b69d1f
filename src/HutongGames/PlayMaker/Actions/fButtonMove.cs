/*
 * Drags the owner object up and down with one tracked touch, or sends it to a destination's height
 * and then raises an event. While not moving, a touch that ends fires releaseEvent. A short touch
 * step starts an iTween move to destinationObject's y. Any other touch snaps the object to the y
 * where the touch ray hits its layer. Once moving, OnUpdate only counts time and fires moveEvent
 * after TIME_GAP, the same span given to the tween.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions {
	[TooltipAttribute("I forgot to comment on this FSM action")]
	[ActionCategoryAttribute("Schemata")]
	public class fButtonMove : FsmStateAction {
		private const float TIME_GAP = 0.5f;
		private const float DIST_GAP = 5.0f;
		private GameObject m_unityGameObj;

		[RequiredFieldAttribute]
		[TooltipAttribute("I dont know the purpose of this variable")]
		public FsmOwnerDefault gameObject;
		public FsmEvent moveEvent;
		public FsmEvent releaseEvent;
		public FsmInt touchIndex;

		public GameObject destinationObject;

		private float m_timeElapsed;
		private bool mObjMoving;

		public fButtonMove()
		{
		}
		
		public override void OnEnter()
		{
			mObjMoving = false;

			m_unityGameObj = Fsm.GetOwnerDefaultTarget(gameObject);
			if(!m_unityGameObj)
			{
				Debug.LogError("fButtonMove: missing unity game object!");
				Finish();
				return;
			}
			
			m_timeElapsed = 0.0f;
		}
		
		public override	void OnUpdate()
		{

			if(!mObjMoving){
				if(Input.touches.Length > touchIndex.Value){
					if(Input.touches[touchIndex.Value].phase == TouchPhase.Ended){
						Fsm.Event(releaseEvent);			
						return ;
					}

					// Both limits must hold: a frame with deltaTime 0.02 and a y shift of 3 starts
					// the move to the end, while a y shift of 8 falls through to the drag branch.
					if(Input.touches[touchIndex.Value].deltaTime <= TIME_GAP && Input.touches[touchIndex.Value].deltaPosition.y <= DIST_GAP) 
					{
						// transit to move-to-end behavior
						Vector3 tmpVector = new Vector3(m_unityGameObj.transform.position.x, destinationObject.transform.position.y, m_unityGameObj.transform.position.z);
						iTween.MoveTo(m_unityGameObj, tmpVector, TIME_GAP);
						
						mObjMoving = true;
						
						return;
						
					}
					else
					{
						Ray ray = Camera.main.ScreenPointToRay(Input.touches[touchIndex.Value].position);
						RaycastHit hit = new RaycastHit();
						// Only colliders on the object's own layer count; a miss leaves the
						// position unchanged for this frame.
						if(!Physics.Raycast(ray, out hit, Mathf.Infinity, 1 << m_unityGameObj.layer))
							return;
						float hitY = ray.GetPoint(hit.distance).y;
						
						Vector3 tmpVector = new Vector3(m_unityGameObj.transform.position.x, hitY, m_unityGameObj.transform.position.z);
						
						m_unityGameObj.transform.position = tmpVector;
					}
				}
			}
			else{ 
				m_timeElapsed += Time.deltaTime;
				if(m_timeElapsed >= TIME_GAP)
				{
					// transit to next state
					Fsm.Event(moveEvent);
				}
			}

		}
		
		public override	void OnExit()
		{
			mObjMoving = false;
		}
		
	}
}
