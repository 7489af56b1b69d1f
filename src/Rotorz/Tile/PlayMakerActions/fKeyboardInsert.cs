/*
 * Fills the row at rowIndex with eighth notes between the stored line position and the line
 * cursor's current one, found as the cursor's local x halved and rounded up. Starting at the old
 * position, it places an eighth every two columns up to the difference. Each eighth gets the main
 * brush on its first cell and the second brush on the next, is recorded as ungrouped with state 0,
 * and has its two cells refreshed. Notes on filled cells or running past the map are skipped, and
 * the action finishes on entry.
 */
using HutongGames.PlayMaker;
using Rotorz.Tile;
using System.Collections.Generic;
using UnityEngine;

namespace Rotorz.Tile.PlayMakerActions
{
    [ActionCategory("Schemata")]
    [Tooltip("Paint mutiple grid base on note brush type")]
    public class fKeyboardInsert : FsmStateAction
    {
        [ObjectType(typeof(TileSystem))]
        [Tooltip("The tile system component.")]
        [RequiredField]
        public FsmObject tileSystemComponent;

        [ObjectType(typeof(Brush))]
        [Tooltip("The brush; a value of `null` indicates that tile should be erased.")]
        public FsmObject brush;

        [Tooltip("sebrush")]
        [ObjectType(typeof(Brush))]
        public FsmObject brushse;

        [Tooltip("Zero-based row of tile to paint.")]
        [RequiredField]
        public int rowIndex;

        [Tooltip("Line Bar")]
        [RequiredField]
        public FsmGameObject linecursor;

        [Tooltip("Old Line Bar Pos")]
        [RequiredField]
        public FsmInt OldLinePos;

        [Tooltip("Note Brush to paint with")]
        [RequiredField]
        public FsmInt NoteBrushIndex;

        [Tooltip("Zero-based index of desired tile variation. Specify -1 for randomisation.")]
        [RequiredField]
        public FsmInt variationIndex;

        List<int> Maptile = new List<int>();
        /// <summary>
        /// True when any of the brushtype cells from col onward in the row already holds a tile.
        /// </summary>
        private bool checkoccupied(int row, int col, int brushtype)
        {
            TileSystem target = tileSystemComponent.Value as TileSystem;
            
            for (int count = 0; count < brushtype; count++)
            {
                TileData tile = target.GetTile(row, col + count);
                if (tile != null)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True when a note brushtype cells wide starting at col would end beyond numberofcolumn.
        /// </summary>
        private bool checkendofmap(int col, int brushtype)
        {
            if (fnotecontainer.numberofcolumn < (col + brushtype))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reset parameters to their default value. Called when FSM is reset in the editor, or when a new action is created.
        /// </summary>
        public override void Reset()
        {
            // Starting values
            tileSystemComponent = null;
            brush = null;
            rowIndex = 0;
            // OnEnter turns -1 into int.MinValue as the variation passed to Paint.
            variationIndex = -1;
        }
        /// <summary>
        /// Maps a column count to 0 to 3 by the limits 2, 4 and 8: for example 3 gives 1, 5 gives 2
        /// and 9 gives 3, while 0 or a negative count gives 0.
        /// </summary>
        int TypeOfBrush(int NumOfCol)
        {
            if (NumOfCol <= 2)
            {
                return 0;
            }
            else if (NumOfCol <= 4)
            {
                return 1;
            }
            else if (NumOfCol <= 8)
            {
                return 2;
            }
            else
            {
                return 3;
            }
        }
        /// <summary>
        /// Executed when the state is first activated.
        /// </summary>
        public override void OnEnter()
        {
            Maptile.Capacity = fnotecontainer.numberofcolumn;
            TileSystem target = tileSystemComponent.Value as TileSystem;
            Brush targetBrush = brush.Value as Brush;
            Brush targetBrushse= brushse.Value as Brush;
            bool occupied = false;
            bool pastend = false;
            int NowLinePos = (int)Mathf.Ceil(linecursor.Value.transform.localPosition.x / 2);
            int CurLine = OldLinePos.Value;
            // Example: old 10 and now 15 give 5, so i runs 0, 2, 4 and eighths start at 10, 12 and
            // 14; a difference of 0 gives one eighth at 10, and a negative one gives none.
            int DeltaLinePos = NowLinePos - OldLinePos.Value;
            int Typeofbrush = TypeOfBrush(DeltaLinePos);
            for (int i = 0; i <= DeltaLinePos; i = i + 2)
            {
                if (targetBrush != null && targetBrushse != null)
                {
                    int variation = variationIndex.Value == -1 ? int.MinValue : variationIndex.Value;
                    occupied = checkoccupied(rowIndex, CurLine+i, 2);
                    pastend = checkendofmap(CurLine+i, 2);
                    if (occupied == false && pastend == false)
                    {
                        targetBrush.Paint(target, rowIndex, CurLine+i, variation);
                        targetBrushse.Paint(target, rowIndex, CurLine+i + 1, variation);
                        fnotecontainer.PushNoteToContainer(rowIndex, CurLine+i,fnotecontainer.notetype.oneeight, -1,0);
                    }

                }
                else
                {
                    // Without both brushes nothing is painted, and the tile at the start column is
                    // erased on each pass.
                    target.EraseTile(rowIndex, CurLine);
                }
                // The two cells of the eighth are refreshed only when the latest occupied and
                // end-of-map checks passed.
                if (occupied == false && pastend == false)
                {
                    for (int k = 0; k < 2; k++)
                    {
                        target.RefreshSurroundingTiles(rowIndex, CurLine+i + k);
                    }
                }
                
            }
            Finish();
        }

    }
}
