/*
 * Drags the owner object up and down with the finger an earlier action claimed, then tweens it
 * back to its start when that finger lifts. OnEnter reads the claimed fingerId from the FSM int
 * "touchIndex". It records the start position as the top of the drag range and destination as the
 * bottom. OnUpdate follows only that finger, projecting it onto a plane through the object to set
 * the object's height. On release, a 0.1 s iTween.MoveTo runs. Once the timer passes ETA plus 0.01
 * s, the finger is freed in bGlobalVariables.fingerIndexTable and finishedEvent is sent.
 */
using UnityEngine;



namespace HutongGames.PlayMaker.Actions{
	[Tooltip("I forgot to comment on this FSM action")]
	[ActionCategory("Schemata")]
	public class fITweenMoveBy : FsmStateAction {

		[Tooltip("I dont know the purpose of this variable")]
		[RequiredField]
		public FsmOwnerDefault gameObject;

		[RequiredField]
		[Tooltip("I dont know the purpose of this variable")]
		public FsmEvent finishedEvent;

		[Tooltip("Pick only from these layers.")]
		[UIHint(UIHint.Layer)]
		public FsmInt[] layerMask;
		
		[Tooltip("Invert the mask, so you pick from all layers except those defined above.")]
		public FsmBool invertMask;

		public float distance;
		public Vector3 destination;
		public Vector3 previousPosition;

		int m_touchIndex;
		bool flag_goingup;
		GameObject m_unityGameObj;
		float m_timeElapsed;
		Vector3 highestPos;
		Vector3 lowestPos;

		public float ETA = 0.3f;

		/// <summary>
		/// Maps a pixel delta to a time in bands: 17 falls in the second band and gives 0.5,
		/// anything from 24 up gives 0.1, and smaller deltas give longer times.
		/// </summary>
		float ComputeETAFromPixelDelta(float _pixelDelta){
			if (_pixelDelta < 15f) return 1f;
			if (_pixelDelta < 18f) return 0.5f;
			if (_pixelDelta < 21f) return 0.25f;
			if (_pixelDelta < 24f) return 0.125f;
			return 0.1f;
		}
		
		public override void OnEnter()
		{
			m_unityGameObj = Fsm.GetOwnerDefaultTarget(gameObject);

			if (!m_unityGameObj){
				Debug.LogError("schITweenMoveBy: missing unity game object!");
				Finish();
				return;
			}

			m_touchIndex = Fsm.GetFsmInt ("touchIndex").Value;
			if (m_touchIndex < 0){
				Application.Quit();
			}

			previousPosition = m_unityGameObj.transform.position;
			m_timeElapsed = 0f;
			// Resets ETA to 0.1 s, the length of the return tween, so finishedEvent waits until
			// 0.11 s after release.
			ETA = 0.1f;
			flag_goingup = false;
			// The start height is the upper clamp and destination the lower one, so dragging
			// cannot lift the object above where it began.
			highestPos = m_unityGameObj.transform.position;
			lowestPos = destination;
		}
		
		public override void OnUpdate()
		{
			if (flag_goingup){
				m_timeElapsed += Time.deltaTime;
				// Uses the timer reset on release, so this check only starts counting in the
				// frames after the finger ended or was cancelled.
				if (m_timeElapsed > ETA + 0.01f){
					bGlobalVariables.fingerIndexTable [m_touchIndex] = false;
					Fsm.Event (finishedEvent);
				}
			}

			for (int i = 0; i < Input.touchCount; i++) {

				// Touches are matched by fingerId rather than index, because a touch's slot in
				// Input.touches can shift as other fingers come and go.
				if (Input.GetTouch (i).fingerId != m_touchIndex) continue;

				if (Input.touches [i].phase == TouchPhase.Moved) {

					float hitDistance = 0f;
					// The plane faces along the object's local forward axis and passes through its
					// current position, so the touch ray meets it at a point whose height follows
					// the finger.
					Vector3 planeNormal = m_unityGameObj.transform.TransformDirection(Vector3.forward);
					Plane plane = new Plane(planeNormal, m_unityGameObj.transform.position);
					Ray ray = Camera.main.ScreenPointToRay( Input.touches[i].position );

					if (plane.Raycast(ray, out hitDistance)){
						// Only y changes, and x and z stay put; with a start y of 2 and a
						// destination y of 0, a hit at y -1 puts the object at 0.
						float newY = Mathf.Clamp(ray.GetPoint(hitDistance).y, lowestPos.y, highestPos.y);
						m_unityGameObj.transform.position = 
							new Vector3(m_unityGameObj.transform.position.x, newY, m_unityGameObj.transform.position.z);
					} else {
						Application.Quit();
					}

				} else if (Input.touches [i].phase == TouchPhase.Ended) {
					// Starts the release timer that the check at the top of OnUpdate reads in
					// later frames.
					flag_goingup = true;
					m_timeElapsed = 0f;
					iTween.MoveTo(m_unityGameObj, previousPosition, 0.1f);
				} else if (Input.touches [i].phase == TouchPhase.Canceled) {
					flag_goingup = true;
					m_timeElapsed = 0f;
					iTween.MoveTo(m_unityGameObj, previousPosition, 0.1f);
				}
			}
		}
		
		public override void OnExit()
		{
		}
		
	}
}
