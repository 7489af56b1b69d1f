/*
 * Repaints the tile spans listed in fnotecontainer.CopyInfo and then empties that list. For each
 * record, the note state read from its first grid cell picks the beat brush, the normal brush or
 * erasure for the whole span. Every touched tile has its neighbours refreshed, and the action
 * finishes within OnEnter.
 */
using Rotorz.Tile;
using UnityEngine;

namespace Rotorz.Tile.PlayMakerActions
{
    using HutongGames.PlayMaker;

    [ActionCategory("Schemata")]
	[Tooltip("I forgot to comment on this FSM action")]
    public class fClearContainer : FsmStateAction
    {
		
		[RequiredField]
		[Tooltip("The tile system component.")]
		[ObjectType(typeof(TileSystem))]
		public FsmObject tileSystemComponent;
		
		
		[Tooltip("The brush; a value of `null` indicates that tile should be erased.")]
		[ObjectType(typeof(Brush))]
		public FsmObject brush;

		[Tooltip("The brush; a value of `null` indicates that tile should be erased.")]
		[ObjectType(typeof(Brush))]
		public FsmObject beatbrush;
		
        public override void OnEnter()
        {
            var ts = tileSystemComponent.Value as TileSystem;
            var br = brush.Value as Brush;
			var beatbr = beatbrush.Value as Brush;

            foreach (fnotecontainer.copyinfo item in fnotecontainer.CopyInfo)
            {
				// GridInfo rows are zero-based while tile rows go to Paint as they are, hence
				// rownum - 1. The state is read once per record, so the whole span uses one brush.
				int state = fnotecontainer.GridInfo[item.rownum - 1][item.startgrid].Mnoteinfo.state;
				for (int i = item.startgrid;i <= item.endgrid;i++)
				{
                    if (state == 1 && beatbr != null)
                    {
                        beatbr.Paint(ts, item.rownum, i, 1);
                    }
                    else if (state != 1 && br != null)
                    {
                        br.Paint(ts, item.rownum, i, 1);
                    }
                    else
                    {
                        // Reached when the brush that the state calls for is unassigned.
                        ts.EraseTile(item.rownum, i);
                    }
					ts.RefreshSurroundingTiles(item.rownum, i);
				}
			}
			// Cleared so that a later run does not repaint the same spans.
			fnotecontainer.CopyInfo.Clear();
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
