/*
 * Pastes the notes held in fnotecontainer.CopyInfo into the tile grid from the cursor column,
 * keeping each note's row and its spacing from the first copied note. Each note that fits is
 * painted, then recorded with PushNoteToContainer. A note that belonged to a group is put in a
 * fresh group, so the copy is grouped apart from its source. Once all notes are placed, the
 * grouped ones are appended to their new groups and the connecting lines of every group are
 * rebuilt. Both exits call Finish, so the action ends on entry even when nothing was copied.
 */
using HutongGames.PlayMaker;
using Rotorz.Tile;
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [Tooltip("I forgot to comment on this FSM action")]
    [ActionCategory("Schemata")]
    public class fPaste : FsmStateAction
    {
        [RequiredField]
        [ObjectType(typeof(TileSystem))]
        [Tooltip("The tile system component.")]
        public FsmObject tileSystemComponent;

        [ObjectType(typeof(Brush))]
        [Tooltip("The brush; a value of `null` indicates that tile should be erased.")]
        public FsmObject brush;

        [ObjectType(typeof(Brush))]
        [Tooltip("The brush; a value of `null` indicates that tile should be erased.")]
        public FsmObject sidebrush;

        [ObjectType(typeof(int))]
        [Tooltip("The brush; a value of `null` indicates that tile should be erased.")]
        public FsmInt Cursorcol;

        /// <summary>
        /// True when any of the brushtype cells from col to col+brushtype-1 in the row already
        /// holds a tile; for example, width 4 at column 10 checks columns 10 to 13.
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
        /// True when a note brushtype cells wide starting at col would run past the last column:
        /// with 64 columns, col 60 and width 4 end exactly at the edge and fit, while col 61 does
        /// not.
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
        /// Records where a grouped note was pasted, both its cell and its world position, until all
        /// notes are placed and the new groups can be filled in.
        /// </summary>
        private struct pastegroupinfo
        {
            public int row;
            public int col;
            public int group;
            public Vector3 worldpos;
        }
        /// <summary>
        /// Maps a group number from the copied notes to the index of the group created for this
        /// paste; -1 in either field means not yet set.
        /// </summary>
        private class newgroupinfo
        {
            public int oldgroup;
            public int newgroup;
            public newgroupinfo()
            {
                oldgroup = -1;
                newgroup = -1;
            }
        }
        public override void OnEnter()
        {
            // pastecheck collects the grouped notes that were actually pasted; listnewoldgroupinfo
            // holds one pair per distinct source group met so far.
            List<pastegroupinfo> pastecheck = new List<pastegroupinfo>();
            List<newgroupinfo> listnewoldgroupinfo = new List<newgroupinfo>();
            if(fnotecontainer.CopyInfo.Count==0)
            {
                Finish();
                return;
            }
            // Sorting with the container's comparer fixes the paste order and which entry comes
            // first; that first entry's startgrid is the anchor all offsets are measured from.
            fnotecontainer.CopyInfo.Sort(new fnotecontainer.CopyinfoComparer());

            TileSystem target = tileSystemComponent.Value as TileSystem;

            Brush targetBrush = brush.Value as Brush;
            Brush targetSideBrush = sidebrush.Value as Brush;
            // Example: startgrids 8 and 12 with the cursor at column 20 give offsets 0 and 4, so
            // the notes land at columns 20 and 24.
            int startindex = fnotecontainer.CopyInfo[0].startgrid;
            for (int i = 0; i < fnotecontainer.CopyInfo.Count; i++)
            {
                int getnewgroup = -1;
                int rownum = fnotecontainer.CopyInfo[i].rownum;
                int startgrid = fnotecontainer.CopyInfo[i].startgrid;
                int gridoffset = startgrid - startindex;
                // Group -1 marks an ungrouped note; such a note gets no new group and no line.
                int currentgroup = fnotecontainer.CopyInfo[i].Mnoteinfo.group;
                int state = fnotecontainer.CopyInfo[i].Mnoteinfo.state;
                int col = Cursorcol.Value;
                bool occupied = false;
                bool pastend = false;
                if (currentgroup != -1)
                {
                    // The first note of a source group appends a new empty list to GroupInfo and
                    // takes its index (Count - 1); later notes of that group reuse it. The list is
                    // added before the note is known to fit, so a group whose notes are all
                    // skipped stays empty, and the line rebuild below passes over it.
                    newgroupinfo findgroup = listnewoldgroupinfo.Find(item => item.oldgroup == currentgroup);
                    if (findgroup == null)
                    {
                        fnotecontainer.GroupInfo.Add(new List<fnotecontainer.noterowcol>());
                        int getgroup = fnotecontainer.GroupInfo.Count - 1;
                        newgroupinfo newoldpair = new newgroupinfo() { oldgroup = currentgroup, newgroup = getgroup };
                        listnewoldgroupinfo.Add(newoldpair);
                        getnewgroup = getgroup;
                    }
                    else
                    {
                        getnewgroup = findgroup.newgroup;
                    }
                }
                // Each type spans a fixed number of cells: eighth 2, quarter 4, half 8, whole 16.
                // A note is painted only when all its cells are free and it ends inside the map;
                // otherwise it is skipped and not recorded.
                switch (fnotecontainer.CopyInfo[i].Mnoteinfo.type)
                {
                    //1/8
                    case fnotecontainer.notetype.oneeight:
                        occupied = checkoccupied(rownum, col+gridoffset, 2);
                        pastend = checkendofmap(col + gridoffset, 2);
                        if (occupied == false && pastend == false)
                        {
                            // An eighth with state 1 is painted with the side brush and any other
                            // state with the main brush, so the painted cells match the state
                            // handed to PushNoteToContainer.
                            if(state == 1)
                            {
                                // int.MinValue is the variation the other painting actions pass
                                // when their variation index is -1.
                                targetSideBrush.Paint(target, rownum, col + gridoffset, int.MinValue);
                                target.RefreshSurroundingTiles(rownum, col + gridoffset);
                                targetSideBrush.Paint(target, rownum, col + gridoffset + 1, int.MinValue);
                                target.RefreshSurroundingTiles(rownum, col + gridoffset + 1);
                            }
                            else
                            {
                                targetBrush.Paint(target, rownum, col + gridoffset, int.MinValue);
                                target.RefreshSurroundingTiles(rownum, col + gridoffset);
                                targetBrush.Paint(target, rownum, col + gridoffset + 1, int.MinValue);
                                target.RefreshSurroundingTiles(rownum, col + gridoffset + 1);
                            }
                            // The note is recorded by its start column, together with the new
                            // group and the copied state.
                            fnotecontainer.PushNoteToContainer(rownum, col + gridoffset, fnotecontainer.notetype.oneeight, getnewgroup, state);
                        }
                        break;
                    //1/4
                    case fnotecontainer.notetype.onequarter:
                        occupied = checkoccupied(rownum, col + gridoffset, 4);
                        pastend = checkendofmap(col + gridoffset, 4);
                        if (occupied == false && pastend == false)
                        {
                            // Quarters, halves and wholes use the main brush on every cell,
                            // whatever their state.
                            for (int count = 0; count < 3; count++)
                            {
                                targetBrush.Paint(target, rownum, col + gridoffset + count, int.MinValue);
                                target.RefreshSurroundingTiles(rownum, col + gridoffset + count);
                            }
                            targetBrush.Paint(target, rownum, col + gridoffset + 3, int.MinValue);
                            target.RefreshSurroundingTiles(rownum, col + gridoffset + 3);
                            fnotecontainer.PushNoteToContainer(rownum, col + gridoffset, fnotecontainer.notetype.onequarter, getnewgroup,state);
                        }
                        break;
                    //1/2
                    case fnotecontainer.notetype.onehalf:
                        occupied = checkoccupied(rownum, col + gridoffset, 8);
                        pastend = checkendofmap(col + gridoffset, 8);
                        int count2;
                        if (occupied == false && pastend == false)
                        {
                            for (count2 = 0; count2 < 7; count2++)
                            {
                                targetBrush.Paint(target, rownum, col + gridoffset + count2, int.MinValue);
                                target.RefreshSurroundingTiles(rownum, col + gridoffset + count2);
                            }
                            targetBrush.Paint(target, rownum, col + gridoffset + 7, int.MinValue);
                            target.RefreshSurroundingTiles(rownum, col + gridoffset + 7);
                            fnotecontainer.PushNoteToContainer(rownum, col + gridoffset, fnotecontainer.notetype.onehalf, getnewgroup,state);
                        }
                        break;
                    //1
                    case fnotecontainer.notetype.one:
                        occupied = checkoccupied(rownum, col + gridoffset, 16);
                        pastend = checkendofmap(col + gridoffset, 16);
                        if (occupied == false && pastend == false)
                        {
                            for (int count3 = 0; count3 < 15; count3++)
                            {
                                targetBrush.Paint(target, rownum, col + gridoffset + count3, int.MinValue);
                                target.RefreshSurroundingTiles(rownum, col + gridoffset + count3);
                            }
                            targetBrush.Paint(target, rownum, col + gridoffset + 15, int.MinValue);
                            target.RefreshSurroundingTiles(rownum, col + gridoffset + 15);
                            fnotecontainer.PushNoteToContainer(rownum, col + gridoffset, fnotecontainer.notetype.one, getnewgroup,state);
                        }
                        break;
                }
                // Only a note actually pasted is listed in its group; one skipped as occupied or past
                // the end is not.
                if(getnewgroup != -1 && occupied == false && pastend == false)
                {
                    // The world position of the note's start cell is kept so group lines can be
                    // drawn between notes.
                    TileIndex inrowcol = new TileIndex();
                    inrowcol.row = rownum;
                    inrowcol.column = col + gridoffset;
                    Vector3 pastepos = target.WorldPositionFromTileIndex(inrowcol, true);
                    pastegroupinfo pastecheckin = new pastegroupinfo();
                    pastecheckin.row = rownum;
                    pastecheckin.col = col + gridoffset;
                    pastecheckin.group = getnewgroup;
                    pastecheckin.worldpos = pastepos;
                    pastecheck.Add(pastecheckin);
                }
            }
            // When no grouped note was pasted, the group lists and their lines are left as they
            // were.
            if (pastecheck.Count != 0)
            {
                foreach (var pastecheckinfo in pastecheck)
                {
                    fnotecontainer.noterowcol temp = new fnotecontainer.noterowcol();
                    temp.row = pastecheckinfo.row;
                    temp.col = pastecheckinfo.col;
                    temp.worldpos = pastecheckinfo.worldpos;
                    // Notes join their new group in paste order, which is the sorted CopyInfo
                    // order.
                    fnotecontainer.GroupInfo[pastecheckinfo.group].Add(temp);
                }
                
                // Lines are rebuilt from scratch for every group, not only the ones this paste
                // created.
                fnotecontainer.grouplinesinfo.Clear();
                foreach(var grouping in fnotecontainer.GroupInfo)
                {
                    if(grouping.Count == 0)
                    {
                        continue;
                    }
                    else
                    {
                        // Each group's notes are chained in list order: notes A, B and C give
                        // lines A to B and B to C, and a group with one note gives no line.
                        fnotecontainer.noterowcol temp = new fnotecontainer.noterowcol();
                        for (int idx =0; idx<grouping.Count;idx++)
                        {
                            if (idx == 0)
                            {
                                temp.col = grouping[idx].col;
                                temp.row = grouping[idx].row;
                                temp.worldpos = grouping[idx].worldpos;
                                continue;
                            }
                            fnotecontainer.rowcol tempstartrowcol = new fnotecontainer.rowcol();
                            tempstartrowcol.row = temp.row;
                            tempstartrowcol.col = temp.col; 
                            fnotecontainer.rowcol tempendrowcol = new fnotecontainer.rowcol();
                            tempendrowcol.row = grouping[idx].row;
                            tempendrowcol.col = grouping[idx].col;
                            fnotecontainer.groupline tempgroupline = new fnotecontainer.groupline()
                            { linestart = temp.worldpos, lineend = grouping[idx].worldpos, linestartrowcol = tempstartrowcol, lineendrowcol = tempendrowcol };

                            fnotecontainer.grouplinesinfo.Add(tempgroupline);

                            // temp moves on to the current note, so the next line starts where
                            // this one ended.
                            temp.row = grouping[idx].row;
                            temp.col = grouping[idx].col;
                            temp.worldpos = grouping[idx].worldpos;
                        }
                    }
                }
            }

            Finish();

        }
    }

}
