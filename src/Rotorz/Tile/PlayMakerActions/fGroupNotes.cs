/*
 * Groups notes from clicks on the tile grid. The first click while firstgrid is false only records
 * an anchor note, and each later click on another filled note links that note to the previous one.
 * Linked notes share a group number, which is written into every grid cell they span, into their
 * lane's Rowninfo entry and into a GroupInfo list. Each link also adds a groupline that
 * fDrawGroupingLines draws. State between clicks lives in fnotecontainer.prevgroupnote and
 * firstgrid. Tile row r maps to lane r − 1, and group -1 means ungrouped.
 */
using UnityEngine;

namespace Rotorz.Tile.PlayMakerActions
{
    [HutongGames.PlayMaker.ActionCategory("Schemata")]
    [HutongGames.PlayMaker.Tooltip("I forgot to comment on this FSM action")]

    //Class name must match file name.
    public class fGroupNotes : HutongGames.PlayMaker.FsmStateAction
    {
        [HutongGames.PlayMaker.RequiredField]
        // tell PlayMaker what type of object we're storing in this variable so it can be set in the Fsm editor.
        [HutongGames.PlayMaker.ObjectType(typeof(TileSystem))]
        [HutongGames.PlayMaker.Tooltip("The tile system component.")]
        public HutongGames.PlayMaker.FsmObject tileSystemComponent;


        [HutongGames.PlayMaker.RequiredField] //Set it to be required
        [HutongGames.PlayMaker.Tooltip("Bool to check if this is the first time alt button is press")]
        //Bool to check if this is the first time alt button is placed.
        public HutongGames.PlayMaker.FsmBool firstgrid;

        [HutongGames.PlayMaker.Tooltip("Current Grid Row")]
        // Get the current row that player wants to group notes
        [HutongGames.PlayMaker.RequiredField]
        public HutongGames.PlayMaker.FsmInt GridRow;


        [HutongGames.PlayMaker.RequiredField]
        [HutongGames.PlayMaker.Tooltip("Current Grid Column")]
        //Get current col
        public HutongGames.PlayMaker.FsmInt GridColumn;

        [HutongGames.PlayMaker.RequiredField]
        [HutongGames.PlayMaker.Tooltip("World Position of tile")]
        public HutongGames.PlayMaker.FsmVector3 tileworldpos;


        public override void OnEnter()
        {
            TileSystem tilesystem = tileSystemComponent.Value as TileSystem;
            TileData tile = tilesystem.GetTile(GridRow.Value, GridColumn.Value);
            //Bar 1 because we cant group bar 1 2 , 3 4
            if (GridRow.Value == 0)
            {
                Finish();
                return;
            }

            // Rejects a row or a column beyond the note grid's 7 rows and numberofcolumn columns.
            if (GridRow.Value-1 >= GlobalData.LaneNum || GridColumn.Value >= fnotecontainer.numberofcolumn)
            {
                Debug.LogError("Row and Col is larger than allocated row and col.");
                Finish();
                return;
            }

            else
            {
                fnotecontainer.noterowcol mnoterowcol = new fnotecontainer.noterowcol();
                // A note is stored by its start column: a click on any cell of a note spanning
                // columns 20 to 27 records column 20, so clicks anywhere on the note refer to the
                // same note.
                mnoterowcol.col = fnotecontainer.GridInfo[GridRow.Value - 1][GridColumn.Value].startgrid;
                mnoterowcol.row = GridRow.Value;
                mnoterowcol.worldpos = tileworldpos.Value;

                // A cell holds a note only when it has a tile and is marked filled in GridInfo, so
                // clicks on empty cells change nothing.
                if (tile != null && fnotecontainer.GridInfo[GridRow.Value - 1][GridColumn.Value].fill)
                {

                    // currgridinfo is kept for its start column, which is used when the link's end
                    // is recorded below.
                    fnotecontainer.gridinfo currgridinfo = fnotecontainer.GridInfo[GridRow.Value - 1][GridColumn.Value];
                    
                    // The first click of a run only sets the anchor and flips firstgrid, so no
                    // group or line is made yet.
                    if (firstgrid.Value == false)
                    {
                        fnotecontainer.prevgroupnote = mnoterowcol;
                        firstgrid.Value = true;
                        
                    }
                    else
                    {
                        
                        fnotecontainer.noterowcol tmprownotecol;
                        tmprownotecol = fnotecontainer.prevgroupnote;
                        
                        // prevgroupnote holds a start column, so this is the anchor note's own
                        // start cell.
                        fnotecontainer.gridinfo tmpgridinfo
                            = fnotecontainer.GridInfo[tmprownotecol.row - 1][tmprownotecol.col];

                        // Clicking the anchor note again, in the same row and start column, ends
                        // without change, so the anchor is not linked to itself.
                        if (mnoterowcol.col == tmpgridinfo.startgrid)
                        {
                            if (mnoterowcol.row == tmprownotecol.row)
                            {
                                Finish();
                            return;
                            }
                        }

                        Vector3 prevworldpos = tmprownotecol.worldpos;

                        // An ungrouped anchor starts a new group. Its number is the index of a new
                        // list at the end of GroupInfo, which keeps group numbers equal to list
                        // indices; with 3 lists, for example, the new group is 3.
                        if (tmpgridinfo.Mnoteinfo.group == -1)
                        {
                            fnotecontainer.GroupInfo.Add(new System.Collections.Generic.List<fnotecontainer.noterowcol>());
                            //Create a new groupinfo indices
                            int newgroupnoteindex = fnotecontainer.GroupInfo.Count - 1;

                            fnotecontainer.noteinfo currnoteinfo = fnotecontainer.GridInfo[GridRow.Value - 1][GridColumn.Value].Mnoteinfo;

                            // Both notes leave their lane lists before their group changes, and
                            // the updated grid copies are added back below, so each lane list
                            // holds the new group number. The re-added notes go to the end of the
                            // list.
                            fnotecontainer.Rowninfo[GridRow.Value-1].Remove(currnoteinfo);
                            
                            fnotecontainer.noteinfo prevnoteinfo = fnotecontainer.GridInfo[tmprownotecol.row-1][tmprownotecol.col].Mnoteinfo;
                            fnotecontainer.Rowninfo[tmprownotecol.row-1].Remove(prevnoteinfo);

                            fnotecontainer.noteinfo newnoteinfo = new fnotecontainer.noteinfo
                            {
                                timing = currnoteinfo.timing,
                                type = currnoteinfo.type,
                                columnnum = currnoteinfo.columnnum,
                                group = newgroupnoteindex,
                                state = currnoteinfo.state
                            };
                            fnotecontainer.noteinfo mnewnoteinfo = new fnotecontainer.noteinfo
                            {
                                timing = prevnoteinfo.timing,
                                type = prevnoteinfo.type,
                                columnnum = prevnoteinfo.columnnum,
                                group = newgroupnoteindex,
                                state = currnoteinfo.state
                            };

                            //Update the grid info number
                            //Collect all the columns + grid need to change value
                            int gridgroupsize = fnotecontainer.numberofgrid(fnotecontainer.GridInfo[tmprownotecol.row - 1][tmprownotecol.col].Mnoteinfo.type);
                            // Every cell the anchor note spans, numberofgrid columns from its
                            // start, gets the group, so a click on any of its cells reads that
                            // group.
                            for (int i = 0; i < gridgroupsize; i++)
                            {
                                fnotecontainer.GridInfo[tmprownotecol.row - 1][tmprownotecol.col + i].Mnoteinfo.group
                                    = newgroupnoteindex;
                            }

                            gridgroupsize = fnotecontainer.numberofgrid(fnotecontainer.GridInfo[GridRow.Value - 1][GridColumn.Value].Mnoteinfo.type);
                            // The clicked note's span is updated the same way, counting from its
                            // start column rather than from the clicked column.
                            for (int i = 0; i < gridgroupsize; i++)
                            {
                                fnotecontainer.GridInfo[GridRow.Value - 1][mnoterowcol.col + i].Mnoteinfo.group
                                    = newgroupnoteindex;
                            }

                            fnotecontainer.Rowninfo[GridRow.Value - 1].Add(fnotecontainer.GridInfo[GridRow.Value - 1][GridColumn.Value].Mnoteinfo);
                            fnotecontainer.Rowninfo[tmprownotecol.row - 1].Add(fnotecontainer.GridInfo[tmprownotecol.row - 1][tmprownotecol.col].Mnoteinfo);

                            fnotecontainer.noterowcol neww = new fnotecontainer.noterowcol();
                            neww.row = tmprownotecol.row;
                            neww.col = fnotecontainer.GridInfo[tmprownotecol.row - 1][tmprownotecol.col].startgrid;
                            neww.worldpos = prevworldpos;
                            // The group's list gets the anchor first and then the clicked note,
                            // each with its row, start column and world position.
                            fnotecontainer.GroupInfo[newgroupnoteindex].Add(neww);
                            fnotecontainer.GroupInfo[newgroupnoteindex].Add(mnoterowcol);
                        }
                        else
                        {
                            // When the anchor is already in a group, the clicked note joins that
                            // group instead of starting a new one.
                            fnotecontainer.gridinfo mytmpgridinfo
                                = fnotecontainer.GridInfo[tmprownotecol.row - 1][tmprownotecol.col];
                            fnotecontainer.noteinfo currnoteinfo = fnotecontainer.GridInfo[GridRow.Value - 1][GridColumn.Value].Mnoteinfo;
                            fnotecontainer.Rowninfo[GridRow.Value-1].Remove(fnotecontainer.GridInfo[GridRow.Value - 1][GridColumn.Value].Mnoteinfo);

                            fnotecontainer.noteinfo newnoteinfo = new fnotecontainer.noteinfo
                            {
                                timing = currnoteinfo.timing,
                                type = currnoteinfo.type,
                                columnnum = currnoteinfo.columnnum,
                                group = mytmpgridinfo.Mnoteinfo.group,
                                state = currnoteinfo.state
                            };

                            int gridgroupsize = fnotecontainer.numberofgrid(currnoteinfo.type);
                            for (int i = 0; i < gridgroupsize; i++)
                            {
                                fnotecontainer.GridInfo[GridRow.Value - 1][mnoterowcol.col + i].Mnoteinfo.group =
                                    mytmpgridinfo.Mnoteinfo.group;
                            }

                            fnotecontainer.Rowninfo[GridRow.Value - 1].Add(fnotecontainer.GridInfo[GridRow.Value - 1][GridColumn.Value].Mnoteinfo);
                            // Only the clicked note is added here, to the list of the anchor's
                            // group.
                            fnotecontainer.GroupInfo[mytmpgridinfo.Mnoteinfo.group].Add(mnoterowcol);
                       }
                        fnotecontainer.rowcol startingnoterowcol = new fnotecontainer.rowcol();
                        startingnoterowcol.row = tmprownotecol.row;
                        startingnoterowcol.col = tmpgridinfo.startgrid;

                        fnotecontainer.rowcol currentnoterowcol = new fnotecontainer.rowcol();
                        currentnoterowcol.row = mnoterowcol.row;
                        currentnoterowcol.col = currgridinfo.startgrid;


                        // Each link adds one line from the anchor's click position to the clicked
                        // note's position, along with both notes' rows and start columns; a run A,
                        // B, C therefore gives lines A–B and B–C.
                        fnotecontainer.groupline grouplineinfo = new fnotecontainer.groupline
                        {
                            linestart = prevworldpos,
                            lineend = mnoterowcol.worldpos,
                            linestartrowcol = startingnoterowcol,
                            lineendrowcol = currentnoterowcol
                        };
                        fnotecontainer.grouplinesinfo.Add(grouplineinfo);
                        // The clicked note becomes the anchor for the next click, which chains the
                        // run.
                        fnotecontainer.prevgroupnote = mnoterowcol;

                    }
                }
            }
            
            Finish();
        }
	}
}
