/*
 * Waits _triggerTime seconds and then finishes, but any touch or key press first loads the scene
 * named nextSceneName and finishes early.
 */
using UnityEngine;



namespace HutongGames.PlayMaker.Actions{
	[ActionCategory("Schemata")]
	public class fFinishAfterTimeElapsed : FsmStateAction
	{
		public string nextSceneName;
		public float _triggerTime = 1f;
		float m_currentTime = 0;
		
		public override void OnEnter()
		{
			m_currentTime = 0;
		}
		
		public override void OnUpdate()
		{

			if (Input.touchCount>0 || Input.anyKey){
				Application.LoadLevel(nextSceneName);
				Finish();
			}

			// The timer still advances in the frame in which a scene load is requested.
			m_currentTime += Time.deltaTime;

			if (m_currentTime > _triggerTime)
			{
				Finish();
			}
		}
		
		public override void OnExit()
		{
		}
		
	}

}
