/*
 * Sends the owner object back to originObject's height with an iTween move, then fires transit
 * once the move's duration has passed. OnEnter starts the tween and resets the timer. OnUpdate
 * adds frame time until it reaches MOVE_TIMING, so the event comes no earlier than the tween's 0.5
 * seconds.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions {
	[TooltipAttribute("I forgot to comment on this FSM action")]
	[ActionCategoryAttribute("Schemata")]
	public class fButtonReturn : FsmStateAction {
		private const float MOVE_TIMING = 0.5f;
		[RequiredFieldAttribute]
		[TooltipAttribute("I dont know the purpose of this variable")]
		public FsmOwnerDefault gameObject;

		public  GameObject originObject;
		public FsmEvent transit;
		
		private GameObject m_unityGameObj;
		private float m_timeElapsed;
		private float mOriginalY;
		public fButtonReturn()
		{
		}
		
		public override void OnEnter()
		{
			m_unityGameObj = Fsm.GetOwnerDefaultTarget(gameObject);
			if(!m_unityGameObj)
			{
				Debug.LogError("fButtonReturn: missing unity game object!");
				Finish();
				return;
			}
			mOriginalY = m_unityGameObj.transform.position.y;
			
			// Only y changes; x and z are kept, so the object slides along the vertical axis.
			Vector3 tmpVector = new Vector3(m_unityGameObj.transform.position.x, originObject.transform.position.y, m_unityGameObj.transform.position.z  );
			//2. move
			iTween.MoveTo(m_unityGameObj, tmpVector, MOVE_TIMING);
			
			
			m_timeElapsed = 0.0f;

		}
		
		public override void OnUpdate()
		{
			m_timeElapsed += Time.deltaTime;
			
			if(m_timeElapsed >= MOVE_TIMING)
			{
				Fsm.Event(transit);
			}
		}
		
		public override	void OnExit()
		{
		}
		
	}
}
