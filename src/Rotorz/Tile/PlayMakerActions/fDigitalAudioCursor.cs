/*
 * Moves the line cursor to the mouse's point on the tile grid and seeks the music to the time of
 * columnIndex. The song is split into 16 columns per bar, using the selected playlist entry's bpm
 * and the clip length. The column's share of all columns gives the seek time. Playback resumes
 * only when MusicPlaying is set.
 */
using UnityEngine;
using System;
namespace Rotorz.Tile.PlayMakerActions
{
    [HutongGames.PlayMaker.ActionCategory("Schemata")]

    //You can add a tooltip to display some helpfull text in the actin browser.
    [HutongGames.PlayMaker.Tooltip("Move cursor base on the grid position")]

    //Class name must match file name.
    public class fDigitalAudioCursor : HutongGames.PlayMaker.FsmStateAction
    {
        [HutongGames.PlayMaker.RequiredField]
        // tell PlayMaker what type of object we're storing in this variable so it can be set in the Fsm editor.
        [HutongGames.PlayMaker.ObjectType(typeof(TileSystem))]
        [HutongGames.PlayMaker.Tooltip("The tile system component.")]
        public HutongGames.PlayMaker.FsmObject tileSystemComponent;

        [HutongGames.PlayMaker.RequiredField]
        [HutongGames.PlayMaker.Tooltip("Audio Source")]
        public GameObject Music;
        [HutongGames.PlayMaker.RequiredField]
        [HutongGames.PlayMaker.Tooltip("Zero-based column of tile to paint.")]
        public HutongGames.PlayMaker.FsmInt columnIndex;
        [HutongGames.PlayMaker.Tooltip("Mouse X Position.")]
        // Mouse X
        [HutongGames.PlayMaker.RequiredField]
        public HutongGames.PlayMaker.FsmFloat MouseXPosition;
        [HutongGames.PlayMaker.RequiredField]
        [HutongGames.PlayMaker.Tooltip("Mouse Y Position")]
        // Mouse Y
        public HutongGames.PlayMaker.FsmFloat MouseYPosition;

        [HutongGames.PlayMaker.RequiredField]
        [HutongGames.PlayMaker.Tooltip("Line Cursor")]
        public HutongGames.PlayMaker.FsmGameObject LineCursor;
        [HutongGames.PlayMaker.RequiredField]
        [HutongGames.PlayMaker.Tooltip("Check if music is playing")]
        public bool MusicPlaying;

        private LineRenderer m_cameraLineRenderer;
        private float m_x;

        private int numofgrid;

        public override void OnEnter()
        {
            AudioSource songaudiosource = Music.GetComponent<AudioSource>();

            if (songaudiosource.clip == null) //no clip chosen
            {
                return;
            }

            float length = songaudiosource.clip.length;
                
            // -1 means no playlist entry is selected, so there is no bpm to count bars with.
            if (fplayListContainer.currentplaylistindex == -1)
            {
                Finish();
                return;
            }
            Double currentbpm = fplayListContainer.playlistinfo[fplayListContainer.currentplaylistindex].bpm;

            //get num of bars;
            int nofbars = (int)System.Math.Floor(currentbpm / 4 * (songaudiosource.clip.length / 60f));
            // With bars = floor(bpm / 4 × minutes), 120 bpm and a 90 s clip give 45 bars, which is
            // 720 columns at 16 per bar.
            numofgrid = nofbars * 16;


            m_cameraLineRenderer = Camera.main.GetComponent<LineRenderer>();
            m_cameraLineRenderer.SetVertexCount(2);


            Vector3 objpos = LineCursor.Value.transform.position;

            Vector2 pos = Input.mousePosition;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            float rayDistance;

            TileSystem tilesystem = tileSystemComponent.Value as TileSystem;
            // The cursor moves and the music seeks only when the mouse ray hits the tile system's
            // plane. The cursor takes only x from the hit and keeps its own y and z.
            if (tilesystem.Plane.Raycast(ray, out rayDistance))
            {

                //This is to fix the position of cursor column 0
                if (columnIndex.Value == 0)
                    LineCursor.Value.transform.position = new Vector3(tilesystem.WorldPositionFromTileIndex(0, 0, true).x, objpos.y, objpos.z);
                else
                {
                    Vector3 pointAlongRay = ray.GetPoint(rayDistance);
                    LineCursor.Value.transform.position = new Vector3(pointAlongRay.x, objpos.y, objpos.z);
               }
                
                // The column's fraction of the song sets the time: column 360 of 720 in a 90 s
                // clip is 45 s. The float casts stop the fraction from rounding down to 0.
                float timevalue = (float)columnIndex.Value / (float)numofgrid * songaudiosource.clip.length;                
                // Pausing before the seek leaves the track stopped at the new time unless
                // MusicPlaying asks for it to play again.
                songaudiosource.Pause();

                songaudiosource.time = timevalue;
                if (MusicPlaying == true)
                {
                    songaudiosource.Play();
                }
                
            }

           

            Finish();
        }
        public override void OnUpdate()
        {
            
            
            Finish();
        }       
        public override void OnExit()
		{

			Finish();
		}
        
    }   
}
