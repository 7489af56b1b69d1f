/*
 * Moves the owner along the negative z axis in step with the background music. Each update divides
 * the BGM source's time by its clip length and maps that fraction onto 0 to -_realTotalDistance.
 * OnEnter resets the static score, starts both audio sources and resets the per-entry arrays, then
 * caches the owner's transform. When the fraction reaches 0.999, the music stops and the action
 * finishes.
 */
using UnityEngine;



namespace HutongGames.PlayMaker.Actions{
	[ActionCategory("Schemata")]
	public class fWalkAlongSpline : FsmStateAction {
		public FsmOwnerDefault gameObject;
		private GameObject m_unityGameObj;
		float mTF;
		private GameObject m_melodyNotesRoot;
		private Transform mTransform;

		public bool SetOrientation = true;


		public AudioSource _audioSourceBGM;
		public AudioSource _audioSourceMelody;

		public float _offsetFromSurface = -5f;

		/// <summary>
		/// Static, so the value is shared by every instance and still readable through GetScore
		/// after this action ends; OnEnter resets it to 0.
		/// </summary>
		private static int m_score = 0;
		public static int GetScore(){
			return m_score;
		}

		public Material _Unpressed_Material;
		public Material _Pressed_Miss_Material;
		public Material _Pressed_Hit_Material;
		public Material _Pressed_Hit_Flicker_Material;

		public float _realTotalDistance = 320f;
		public GameObject[] _hitBoxes = new GameObject[4]; 

		public float _minimumVolume = 0.5f;

		public TextMesh[] _feedbackTexts = new TextMesh[4];

		public float _flickerTime = 0.0167f;

		float m_Z_flickerTimeElapsed;
		float m_X_flickerTimeElapsed;
		float m_C_flickerTimeElapsed;
		float m_V_flickerTimeElapsed;

		/// <summary>
		/// Sized 4, like _hitBoxes and _feedbackTexts; OnEnter sets each entry to 0 and each
		/// m_tempTextAlphas entry to 1.
		/// </summary>
		int[] m_loopWindowStartingIndexes = new int[4];

		Color m_tempTextColor = new Color (0, 0, 0, 0);
		float[] m_tempTextAlphas = new float[4];

		public override void OnEnter()
		{

			m_score = 0;

			_audioSourceBGM.Play ();
			_audioSourceMelody.Play ();

			for (int i = 0; i < 4; i++) {
		
				m_loopWindowStartingIndexes[i] =0;

				m_tempTextAlphas[i] = 1f;

			}
			
			m_unityGameObj = Fsm.GetOwnerDefaultTarget(gameObject);
			
			
			if (!m_unityGameObj)
			{
				Debug.LogError("fWalkAlongSpline: missing game obj!");
			}
		 
		 	mTransform = m_unityGameObj.transform;

		}
		
		public override void OnUpdate()
		{
			mTF = _audioSourceBGM.time / _audioSourceBGM.clip.length;

			if (mTF >= 0.999f) {
				_audioSourceBGM.Stop();
				Finish();
			}

			// With the default 320 and a fraction of 0.25, the object sits at z -80; x and y are
			// always set to 0.
			mTransform.position = new Vector3(0f, 0f, Mathf.Lerp(0f, -_realTotalDistance, mTF));

			// Called once per frame from here, after the position has been set.
			InputHandler.Update();

		}
		
		public override void OnExit()
		{
		}
		
	}
}
