/*
 * Moves the main camera along the note grid in step with background music playback. OnEnter turns
 * the selected playlist's bpm and the clip length into a count of grid cells. OnUpdate then maps
 * the played fraction of the clip onto that count each frame and, while isCameraFollowing is true,
 * writes the result to the camera's x position.
 */
using System;
using UnityEngine;
using HutongGames.PlayMaker;


namespace HutongGames.PlayMaker.Actions
{
   
    [ActionCategory("Schemata")]
    [Tooltip("I forgot to comment on this FSM action")]
    public class fAudioPlayCursor:FsmStateAction
    {
        [RequiredField]
        public FsmBool isCameraFollowing;

		[RequiredField]
		public AudioSource sourceBGM;
	  
        private LineRenderer m_cameraLineRenderer;
        private double m_x;
		private int numofgrid;

		public override void OnEnter()
		{
            m_x = -1;
			double musictime = sourceBGM.clip.length;

            // With no playlist selected (index -1) there is no bpm to read, so the action
            // finishes. A finished action gets no OnUpdate calls.
            if(fplayListContainer.currentplaylistindex == -1)
            {
                Finish();
                return;
            }
			double bpm =fplayListContainer.playlistinfo[fplayListContainer.currentplaylistindex].bpm;
            // Bars assume four beats each and are floored. For example, 120 bpm over a 90 s clip
            // gives 120 × 1.5 = 180 beats, which is 45 bars, and at 16 cells per bar that is 720
            // grid cells.
            int numofbars = (int)Math.Floor(bpm * (musictime / 60.0f) / 4);

			numofgrid = numofbars * 16;

            if (!Camera.main) {
                Finish();
                return;
            }

            // A LineRenderer on the main camera is required as well; without one the action
            // finishes.
            m_cameraLineRenderer = Camera.main.GetComponent<LineRenderer>();
            if (!m_cameraLineRenderer) {
                Finish();
                return;
            }
        }

		public override void OnUpdate()
		{

			// Halfway through that clip, 0.5 × 720 = 360, so one world unit on x is one grid cell.
			m_x = (double)(sourceBGM.time / sourceBGM.clip.length) * numofgrid;

            if (isCameraFollowing.Value) {
                Camera.main.transform.position = new Vector3((float)m_x,
                    Camera.main.transform.position.y,
                    Camera.main.transform.position.z);
            }
		}

		

		public override void OnExit()
		{
       
		}
    }
}
