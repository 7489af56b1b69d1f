/*
 * Adds a clicked note to the copy selection that the paste action reads. If a brush is set, the
 * cell holds a tile and its grid entry is filled, the note's start and end columns, its row and
 * its note info go into fnotecontainer.CopyInfo. Its cells are then repainted with the brush. The
 * action finishes on entry either way.
 */
using HutongGames.PlayMaker;
using Rotorz.Tile;
using UnityEngine;

namespace Rotorz.Tile.PlayMakerActions
{
    [Tooltip("I forgot to comment on this FSM action")]
    [ActionCategory("Schemata")]
    public class fSelectNote : FsmStateAction
    {
        [Tooltip("The tile system component.")]
        [RequiredField]
        [ObjectType(typeof(TileSystem))]
        public FsmObject tileSystemComponent;

        [Tooltip("The brush; a value of `null` indicates that tile should be erased.")]
        [ObjectType(typeof(Brush))]
        public FsmObject brush;

        [Tooltip("Zero-based row of tile to paint.")]
        [RequiredField]
        public FsmInt rowIndex;

        [Tooltip("Zero-based column of tile to paint.")]
        [RequiredField]
        public FsmInt columnIndex;

        public override void OnEnter()
        {
            TileSystem target = tileSystemComponent.Value as TileSystem;

            // Only a note's cell with a brush set is selected; other cells add nothing.
            TileData tile = target.GetTile(rowIndex.Value, columnIndex.Value);
            Brush targetBrush = brush.Value as Brush;

            // GridInfo rows are one behind tile rows, so tile row 3 reads GridInfo[2].
            if (targetBrush != null && tile != null && fnotecontainer.GridInfo[rowIndex.Value - 1][columnIndex.Value].fill)
            {
                fnotecontainer.gridinfo tempinfo = fnotecontainer.GridInfo[rowIndex.Value - 1][columnIndex.Value];
                int tempstartgrid = tempinfo.startgrid;
                int tempendgrid = tempinfo.endgrid;
                fnotecontainer.copyinfo temppair = new fnotecontainer.copyinfo(tempstartgrid, tempendgrid, rowIndex.Value, tempinfo.Mnoteinfo);

                // Nothing checks for an earlier entry, so selecting the same note twice adds it
                // twice.
                fnotecontainer.CopyInfo.Add(temppair);

                // The span is inclusive: start 4 and end 7 repaints four cells.
                for (int j = tempstartgrid; j <= tempendgrid; j++)
                {
                    targetBrush.Paint(target, rowIndex.Value, j, int.MinValue);
                    target.RefreshSurroundingTiles(rowIndex.Value, j);
                }
            }

            Finish();
        }
    }
}
