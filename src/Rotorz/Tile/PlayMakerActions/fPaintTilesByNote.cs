/*
 * Paints one note on the tile grid at the given row and column, its width set by NoteBrushIndex: 0
 * an eighth of 2 cells, 1 a quarter of 4, 2 a half of 8, 3 a whole of 16. The note is painted only
 * when all its cells are empty and it ends inside the map. It is then recorded through
 * PushNoteToContainer as ungrouped with state 0, and its cells are refreshed. A click on an
 * existing eighth instead toggles its state and repaints it with the other brush. Without both
 * brushes, the target cell is erased, and the action finishes on entry.
 */
using HutongGames.PlayMaker;
using Rotorz.Tile;
using System.Collections.Generic;
using UnityEngine;

namespace Rotorz.Tile.PlayMakerActions
{
    [ActionCategory("Schemata")]
    [Tooltip("Paint mutiple grid base on note brush type")]
    public class fPaintTilesByNote : FsmStateAction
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
        public FsmInt rowIndex;

        [Tooltip("Zero-based column of tile to paint.")]
        [RequiredField]
        public FsmInt columnIndex;

        [Tooltip("Note Brush to paint with")]
        [RequiredField]
        public FsmInt NoteBrushIndex;

        [Tooltip("Zero-based index of desired tile variation. Specify -1 for randomisation.")]
        [RequiredField]
        public FsmInt variationIndex;

        List<int> Maptile = new List<int>();
        /// <summary>
        /// True when any of the brushtype cells from col onward in the row holds a tile; width 2 at
        /// column 6 checks columns 6 and 7.
        /// </summary>
        private bool checkoccupied(int row, int col, int brushtype)
        {
            TileSystem target = tileSystemComponent.Value as TileSystem;

            for (int count = 0; count < brushtype; count++)
            {
                TileData tile = target.GetTile(row, col+count);
                if (tile != null)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True when col + brushtype exceeds numberofcolumn, that is, when the note would not end
        /// inside the map.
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
            rowIndex = null;
            columnIndex = null;
            // OnEnter passes -1 to Paint as int.MinValue.
            variationIndex = -1;
        }

        /// <summary>
        /// Executed when the state is first activated.
        /// </summary>
        public override void OnEnter()
        {
            Maptile.Capacity = fnotecontainer.numberofcolumn;
            TileSystem target = tileSystemComponent.Value as TileSystem;
            Brush targetBrush = brush.Value as Brush;
            Brush targetBrushse = brushse.Value as Brush;
            bool occupied = false;
            bool pastend = false;
            if (targetBrush != null && targetBrushse != null)
            {
                // Example: variationIndex 2 paints variation 2, while -1 passes int.MinValue
                // instead.
                int variation = variationIndex.Value == -1 ? int.MinValue : variationIndex.Value;

                // The toggle path exists only for index 0; a wider note under the click is simply
                // left alone when its cells are occupied.
                switch(NoteBrushIndex.Value)
                {
                    //1/8
                    case 0:
                        // For an eighth, an occupied spot with the left button just released on a
                        // note toggles that note instead of painting.
                        occupied = checkoccupied(rowIndex.Value, columnIndex.Value, 2);
                        // GridInfo rows are one behind tile rows, so tile row 3 reads GridInfo[2].
                        // Input.GetMouseButtonUp(0) is true only in the frame the left button is
                        // released, so holding the button does not toggle again each frame.
                        if (occupied && Input.GetMouseButtonUp(0) && fnotecontainer.GridInfo[rowIndex.Value - 1][columnIndex.Value].fill)
                        {
                            int noteinfostate = fnotecontainer.GridInfo[rowIndex.Value - 1][columnIndex.Value].Mnoteinfo.state;
                            // columnnum is the note's start column, so a click on either cell of
                            // an eighth repaints both: a note at 6 clicked at 7 repaints columns 6
                            // and 7.
                            int noteinfocolnum = fnotecontainer.GridInfo[rowIndex.Value - 1][columnIndex.Value].Mnoteinfo.columnnum;
                            // State 0 switches to 1 with the second brush, state 1 switches back
                            // to 0 with the main brush, and any other state is left as is.
                            if(noteinfostate==0)
                            {
                                targetBrushse.Paint(target, rowIndex.Value, noteinfocolnum, variation);
                                targetBrushse.Paint(target, rowIndex.Value, noteinfocolnum + 1, variation);
                                // The entry leaves the row list while it still holds the old state
                                // and goes back in after both cells change, so the list carries
                                // the new state.
                                fnotecontainer.Rowninfo[rowIndex.Value - 1].Remove(fnotecontainer.GridInfo[rowIndex.Value - 1][columnIndex.Value].Mnoteinfo);
                                for (int k = 0; k < 2; k++)
                                {
                                    // Both cells' grid entries get the new state, so a later click
                                    // on either cell reads it.
                                    fnotecontainer.GridInfo[rowIndex.Value - 1][noteinfocolnum + k].Mnoteinfo.state = 1;
                                }
                                fnotecontainer.Rowninfo[rowIndex.Value - 1].Add(fnotecontainer.GridInfo[rowIndex.Value - 1][columnIndex.Value].Mnoteinfo);
                            }
                            else if (noteinfostate == 1)
                            {
                                targetBrush.Paint(target, rowIndex.Value, noteinfocolnum, variation);
                                targetBrush.Paint(target, rowIndex.Value, noteinfocolnum + 1, variation);
                                fnotecontainer.Rowninfo[rowIndex.Value - 1].Remove(fnotecontainer.GridInfo[rowIndex.Value - 1][columnIndex.Value].Mnoteinfo);
                                for (int k = 0; k < 2; k++)
                                {
                                    fnotecontainer.GridInfo[rowIndex.Value - 1][noteinfocolnum + k].Mnoteinfo.state = 0;
                                }
                                fnotecontainer.Rowninfo[rowIndex.Value - 1].Add(fnotecontainer.GridInfo[rowIndex.Value - 1][columnIndex.Value].Mnoteinfo);
                            }
                        }
                        // pastend is checked only after the toggle, so a toggle still happens for
                        // a note near the map's end.
                        pastend = checkendofmap(columnIndex.Value, 2);
                        // Paints only when the spot is free; the toggle above leaves occupied true,
                        // so it is not repainted here.
                        if (occupied == false && pastend == false)
                        {
                            // A new eighth uses the main brush on both cells.
                            targetBrush.Paint(target, rowIndex.Value, columnIndex.Value, variation);
                            targetBrush.Paint(target, rowIndex.Value, columnIndex.Value + 1, variation);
                            fnotecontainer.PushNoteToContainer(rowIndex.Value, columnIndex.Value,fnotecontainer.notetype.oneeight, -1,0);
                        }
                        break;
                    //1/4
                    case 1:
                        occupied = checkoccupied(rowIndex.Value, columnIndex.Value, 4);
                        pastend = checkendofmap(columnIndex.Value, 4);
                        if (occupied == false && pastend == false)
                        {
                            // Quarter, half and whole notes use the main brush on all but the last
                            // cell and the second brush on the last: a quarter at column 12 paints
                            // 12 to 14 with one and 15 with the other.
                            for (int count = 0; count < 3; count++)
                            {
                                targetBrush.Paint(target, rowIndex.Value, columnIndex.Value + count, variation);
                            }
                            targetBrushse.Paint(target, rowIndex.Value, columnIndex.Value + 3, variation);
                            // The note is recorded by its start column, ungrouped (-1) and with
                            // state 0.
                            fnotecontainer.PushNoteToContainer(rowIndex.Value, columnIndex.Value, fnotecontainer.notetype.onequarter, -1,0);
                        }
                        break;
                    //1/2
                    case 2:
                        occupied = checkoccupied(rowIndex.Value, columnIndex.Value, 8);
                        pastend = checkendofmap(columnIndex.Value, 8);
                        if (occupied == false && pastend == false)
                        {
                            for (int count = 0; count < 7; count++)
                            {
                                targetBrush.Paint(target, rowIndex.Value, columnIndex.Value + count, variation);
                            }
                            targetBrushse.Paint(target, rowIndex.Value, columnIndex.Value + 7, variation);
                            fnotecontainer.PushNoteToContainer(rowIndex.Value, columnIndex.Value,fnotecontainer.notetype.onehalf, -1,0);
                        }
                        break;
                    //1 
                    case 3:
                        occupied = checkoccupied(rowIndex.Value, columnIndex.Value, 16);
                        pastend = checkendofmap(columnIndex.Value, 16);
                        if (occupied == false && pastend == false)
                        {
                            for (int count = 0; count < 15; count++)
                            {
                                targetBrush.Paint(target, rowIndex.Value, columnIndex.Value + count, variation);
                            }
                            targetBrushse.Paint(target, rowIndex.Value, columnIndex.Value + 15, variation);
                            fnotecontainer.PushNoteToContainer(rowIndex.Value, columnIndex.Value,fnotecontainer.notetype.one, -1,0);
                        }
                        break;
                }

                
            }
            else
            {
                // Without both brushes nothing is painted; the flags stay false, so the refresh
                // below still runs over the note's width.
                target.EraseTile(rowIndex.Value, columnIndex.Value);
            }
            // The refresh covers the full width of the chosen note, 2, 4, 8 or 16 cells from the
            // column. It is skipped after a toggle or a skipped paint, since occupied or pastend
            // is then true. With both brushes set, an index outside 0 to 3 paints and refreshes
            // nothing.
            if (occupied == false && pastend == false)
            {
                switch(NoteBrushIndex.Value)
                {
                    case 0:
                        for (int k = 0; k < 2; k++)
                        {
                            target.RefreshSurroundingTiles(rowIndex.Value, columnIndex.Value + k);
                        }
                        break;
                    //1_4
                    case 1:
                        for (int k = 0; k < 4; k++)
                        {
                            target.RefreshSurroundingTiles(rowIndex.Value, columnIndex.Value + k);
                        }
                        break;
                    //1_2
                    case 2:
                        for (int k = 0; k < 8; k++)
                        {
                            target.RefreshSurroundingTiles(rowIndex.Value, columnIndex.Value + k);
                        }
                        break;
                    //1
                    case 3:
                        for (int k = 0; k < 16; k++)
                        {
                            target.RefreshSurroundingTiles(rowIndex.Value, columnIndex.Value + k);
                        }
                        break;
                }


            }
            
            Finish();
        }

    }
}
