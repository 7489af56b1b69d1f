/*
 * Lets one finger drag the owner object down from its entry height to world y 0, and drives a
 * particle system and shared input flags from that position. The finger id comes from the FSM int
 * fingerIndex, and drag points come from a plane through the object that faces its forward axis.
 * When that finger lifts or is canceled, a 0.1-second iTween move to local y 1 begins. After ETA
 * plus 0.01 seconds, the finger's fingerIndexTable slot and GlobalData.g_input[currIndex] are
 * cleared and finishedEvent fires. While the object is below y 0.5, that input flag is set true
 * each frame.
 */
using UnityEngine;

using System;
namespace HutongGames.PlayMaker.Actions
{
	[ActionCategoryAttribute("Schemata")]
	[TooltipAttribute("I forgot to comment on this FSM action")]
	public class fCubeFollowing : FsmStateAction {

		[TooltipAttribute("I dont know the purpose of this variable")]
		[RequiredFieldAttribute]
		public FsmOwnerDefault gameObject;
		[RequiredFieldAttribute]
		[TooltipAttribute("I dont know the purpose of this variable")]
		public FsmEvent finishedEvent;

		
		[TooltipAttribute("Pick only from these layers.")]
		[UIHintAttribute(UIHint.Layer)]
		public FsmInt[] layerMask;
		
		
		[TooltipAttribute("Invert the mask, so you pick from all layers except those defined above.")]
		public FsmBool invertMask;

		public float distance;

	
		[TooltipAttribute("Unity particle system")]
		[RequiredFieldAttribute]
		public ParticleSystem particleSystem;



		[TooltipAttribute("Enable particle emission or not?")]
		[RequiredFieldAttribute]
		public Boolean wantEnable;

		private int m_fingerId;
		private bool flag_goingup;

		private GameObject m_unityGameObj;
		private float m_timeElapsed;
		private Vector3 highestPos;
		public float ETA = 0.3f;
		private Vector3 lowestPos = Vector3.zero;
		public fCubeFollowing()
		{

		}
		
		public override void OnEnter()
		{
			m_unityGameObj = Fsm.GetOwnerDefaultTarget(gameObject);
			if(!m_unityGameObj)
			{
				Debug.LogError("schITweenMoveBy: missing unity game object!");
				Finish();
				return;
			}
			m_fingerId = Fsm.GetFsmInt ("fingerIndex").Value;

			if (m_fingerId < 0) {
				Application.Quit();
			}
			m_timeElapsed = 0.0f;

			// ETA is reset to 0.1 on each entry, whatever the field held before, which matches the
			// 0.1-second tween started on release.
			ETA = 0.1f;
			
			flag_goingup = false;
				
            // The entry position becomes the upper clamp limit, so the finger can pull the object
            // down from here but never above it.
            highestPos = m_unityGameObj.transform.position;

		}
		
		public override void OnUpdate()
		{
			if(flag_goingup){
				m_timeElapsed += Time.deltaTime;
				if(m_timeElapsed > ETA + 0.01f){
					bGlobalVariables.fingerIndexTable[m_fingerId] =false;
					GlobalData.g_input[Fsm.GetFsmInt("currIndex").Value] = false;
					Fsm.Event(finishedEvent);
				}
			}

			for(int i = 0; i < Input.touchCount;++i){
					if(Input.GetTouch(i).fingerId != m_fingerId){continue;}
					if(Input.touches[i].phase == TouchPhase.Moved){
							float rayDistance = 0.0f;
							
							Vector3 normVec = m_unityGameObj.transform.TransformDirection(Vector3.forward);
							Plane playerPlane = new Plane(normVec, m_unityGameObj.transform.position);
							Ray ray = Camera.main.ScreenPointToRay (Input.touches[i].position);
							if(playerPlane.Raycast(ray, out rayDistance)){
								
								// Example: with highestPos.y 2, a touch point at y -1 clamps to 0
								// and one at y 3 clamps to 2. Only landing exactly on the floor of
								// 0 applies wantEnable to emission.
								float clampedY = Mathf.Clamp(ray.GetPoint(rayDistance).y, lowestPos.y, highestPos.y );
								if(clampedY == lowestPos.y ){
									particleSystem.enableEmission = wantEnable;
								}
								m_unityGameObj.transform.position = new Vector3(m_unityGameObj.transform.position.x, clampedY , m_unityGameObj.transform.position.z);
							}
							else{
								Application.Quit();
							}
						
					}
					else if(Input.touches[i].phase == TouchPhase.Ended || Input.touches[i].phase == TouchPhase.Canceled){
						
						flag_goingup = true;
						m_timeElapsed = 0.0f;
						iTween.MoveTo(m_unityGameObj , iTween.Hash("position" , new Vector3(m_unityGameObj.transform.position.x , 1.0f , 0.0f) ,"islocal" ,true, "time" , 0.1f));
						
					}
				}

			// Playback follows the emission flag each frame, and the system is started or stopped
			// only when its playing state differs from that flag.
			if(particleSystem.enableEmission){
				if(particleSystem.isPlaying == false){
					particleSystem.Play();
				}
			}
			else{
				if(particleSystem.isPlaying == true){
					particleSystem.Stop();
				}
			}

			if(m_unityGameObj.transform.position.y < 0.5f){
				GlobalData.g_input[Fsm.GetFsmInt("currIndex").Value] = true;
			}
            
		}
		public override void OnExit()
		{

			GlobalData.g_input[Fsm.GetFsmInt("currIndex").Value] = false;
			if(particleSystem.isPlaying == true){
				particleSystem.Stop();
			}
		}
		
	}
}
