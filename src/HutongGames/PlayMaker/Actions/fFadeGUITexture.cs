/*
 * Changes the alpha of the owner's GUITexture at a fixed rate per second until _exitTime seconds
 * pass, then finishes. OnEnter finds the owner and finishes early, with a logged error, if the
 * owner or its GUITexture is missing.
 */
using UnityEngine;



namespace HutongGames.PlayMaker.Actions{
	[ActionCategory("Schemata")]
	public class fFadeGUITexture : FsmStateAction {
		
		public FsmOwnerDefault gameObject;
		private GameObject m_unityGameObj;
		public float _exitTime = 1f;
		float m_currentTime = 0;
		/// <summary>
		/// Alpha change per second; the default -1 fades a fully opaque texture to zero over the
		/// default one second.
		/// </summary>
		public float _changeInAlphaPerSec = -1f;
		
		public override void OnEnter()
		{

			m_unityGameObj = Fsm.GetOwnerDefaultTarget(gameObject);
			
			if (!m_unityGameObj){
				Debug.LogError("FadeGUITexture: missing unity game object!");
				Finish();
				return;
			}

			if (!m_unityGameObj.GetComponent<GUITexture>()){
				Debug.LogError("FadeGUITexture: missing GUITexture component!");
				Finish();
				return;
			}

			m_currentTime = 0;

		}
		
		public override void OnUpdate()
		{
			m_currentTime += Time.deltaTime;
			if (m_currentTime > _exitTime)
			{
				Finish();
				return;
			}
			// The new alpha is not clamped; at -1 per second, a 0.02 s frame lowers 1.0 to 0.98.
			Color temp = m_unityGameObj.GetComponent<GUITexture>().color;
			
			m_unityGameObj.GetComponent<GUITexture>().color = 
				new Color(temp.r, temp.g, temp.b, temp.a + _changeInAlphaPerSec * Time.deltaTime);
			
		}
		
		public override void OnExit()
		{
		}
		
	}
}
