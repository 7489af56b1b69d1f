/*
 * Paints, in tile rows 0 to 5, the first 32 columns and the single column just past the song's
 * last bar with brush, and refreshes the neighbours after each paint. The bar count comes from the
 * selected playlist entry's bpm and the clip length on audioSrc, at 16 columns per bar.
 */
using UnityEngine;
using System;

namespace Rotorz.Tile.PlayMakerActions
{
    [HutongGames.PlayMaker.Tooltip("This Script is to grey out the first and last row")]
    [HutongGames.PlayMaker.ActionCategory("Schemata")]

    //Class name must match file name.
    public class fGreyFirstLastRow : HutongGames.PlayMaker.FsmStateAction
    {
        [HutongGames.PlayMaker.ObjectType(typeof(TileSystem))]
        [HutongGames.PlayMaker.RequiredField]
        [HutongGames.PlayMaker.Tooltip("The tile system component.")]
        public HutongGames.PlayMaker.FsmObject tileSystemComponent;

        [HutongGames.PlayMaker.Tooltip("Used to grey out the tiles that won't be used.")]
        // tell PlayMaker what type of object we're storing in this variable so it can be set in the Fsm editor.
        [HutongGames.PlayMaker.ObjectType(typeof(Brush))]
        public HutongGames.PlayMaker.FsmObject brush;

        [HutongGames.PlayMaker.ObjectType(typeof(Brush))]
        [HutongGames.PlayMaker.Tooltip("Mark the bar of the grid")]
        public HutongGames.PlayMaker.FsmObject gridbrush;

        [HutongGames.PlayMaker.RequiredField]
        [HutongGames.PlayMaker.Tooltip("Total Number of column")]
        public HutongGames.PlayMaker.FsmInt TotalNumberOfColumn;

        public AudioSource audioSrc;

        public override void OnEnter()
        {
            TileSystem tileSystem = tileSystemComponent.Value as TileSystem;
            Brush tileBrush = brush.Value as Brush;
            Brush tileGridBrush = gridbrush.Value as Brush;

            // With no playlist entry selected, there is no bpm to count bars with; with no clip, no
            // song length.
            if (fplayListContainer.currentplaylistindex == -1 || audioSrc.clip == null)
            {
                Finish();
                return;
            }
            Double currentbpm = fplayListContainer.playlistinfo[fplayListContainer.currentplaylistindex].bpm;

            //get num of bars;
            int nofbars = (int)System.Math.Floor(currentbpm / 4 * (audioSrc.clip.length / 60f));

            // lastcol is the first column after all the bars, because bars fill columns 0 to
            // nofbars × 16 − 1; at 120 bpm and a 90 s clip, 45 bars give column 720.
            int lastcol = nofbars * 16;
            
            Debug.Log(lastcol);
            Debug.Log(TotalNumberOfColumn.Value);

            for (int i = 0; i < 6; i++)
            {
                // At 16 columns per bar, 32 columns cover the first two bars.
                for (int j = 0; j < 32; j++)
                {
                    tileBrush.Paint(tileSystem, i, j, int.MinValue);
                    // Refreshing after each paint lets the tiles around the new one update to
                    // match it.
                    tileSystem.RefreshSurroundingTiles(i, j);
                }
                
                tileBrush.Paint(tileSystem, i, lastcol, int.MinValue);
                tileSystem.RefreshSurroundingTiles(i, lastcol);
            }

            Finish();
        }
        public override void OnUpdate()
		{
							
		}
        
        public override void OnExit()
		{			
		}
    }   
}
