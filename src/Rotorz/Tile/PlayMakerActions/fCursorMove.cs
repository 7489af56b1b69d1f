/*
 * Moves a line cursor and the main camera across the note grid to follow music playback. OnEnter
 * takes the grid width as the selected playlist's bar count times 16 cells. OnUpdate scales the
 * played fraction of the music clip by that width each frame and writes the result to the x of
 * both objects, keeping their y and z.
 */
using Rotorz.Tile;
using UnityEngine;

namespace Rotorz.Tile.PlayMakerActions
{
    using HutongGames.PlayMaker;

    [ActionCategory("Schemata")]
	[Tooltip("Move cursor base on the grid position")]
    public class fCursorMove : FsmStateAction
    {
		
		[RequiredField]
		[ObjectType(typeof(TileSystem))]
		[Tooltip("The tile system component.")]
		public FsmObject tileSystemComponent;
		
		[RequiredField]
		[Tooltip("Audio Source")]
		public GameObject Music;
		
		[RequiredField]
		[Tooltip("Line Cursor")]
		public FsmGameObject LineCursor;
		private float m_x;
		private int numofgrid;


		public override void OnEnter()
		{
			
			AudioSource sourceBGM = Music.GetComponent<AudioSource>();
			
			// Without a clip the action returns without finishing, so OnUpdate keeps running and
			// keeps checking for a clip.
			if(sourceBGM.clip == null)
				return;

			float musictime = sourceBGM.clip.length;
            // An index of -1 means no playlist is selected, so there is no bar count to read and
            // the action finishes.
            if (fplayListContainer.currentplaylistindex == -1) {
                Finish();
                return;
            }
			double bpm = fplayListContainer.playlistinfo[fplayListContainer.currentplaylistindex].bpm;
			numofgrid = fplayListContainer.playlistinfo[fplayListContainer.currentplaylistindex].numofbars * 16;

		}
		
		public override void OnUpdate()
		{
            var ts = tileSystemComponent.Value as TileSystem;
            AudioSource sourceBGM = Music.GetComponent<AudioSource>();

			if(sourceBGM.clip == null)
				return;

    		// For a 32-bar playlist the width is 512; a quarter of the way in, x = 0.25 × 512 =
    		// 128.
    		m_x = (sourceBGM.time / sourceBGM.clip.length) * numofgrid;

			Vector3 tempvector3 = LineCursor.Value.transform.position;
			LineCursor.Value.transform.position = new Vector3(m_x, tempvector3.y, tempvector3.z);
            Camera.main.transform.position = new Vector3(m_x,
                    Camera.main.transform.position.y,
                    Camera.main.transform.position.z);
			
		}
		
		
		public override void OnExit()
		{
       
		}
    }
}
