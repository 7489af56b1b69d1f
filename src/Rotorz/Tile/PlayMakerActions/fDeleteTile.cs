/*
 * Deletes the note covering a grid cell and repairs the shared note data around it. It removes the
 * note from its row list, then erases and resets every cell from the note's start column to its
 * end column. If the note belonged to a group, it drops the note from that group and splits the
 * rest: a side left with one member is ungrouped, and two or more later members move to a new
 * group. Group lines that start or end at the note's start cell are removed last. An empty cell
 * changes nothing.
 */
using Rotorz.Tile;
using UnityEngine;
using System.Collections.Generic;

namespace Rotorz.Tile.PlayMakerActions {
    using HutongGames.PlayMaker;

    [ActionCategory("Schemata")]
	[Tooltip("Delete Note")]
    public class fDeleteTile : FsmStateAction {
		
		[RequiredField]
		[Tooltip("The tile system component.")]
		[ObjectType(typeof(TileSystem))]
		public FsmObject tileSystemComponent;

		[RequiredField]
		[Tooltip("Zero-based row of tile to paint.")]
		public FsmInt rowIndex;

		[Tooltip("Zero-based column of tile to paint.")]
		[RequiredField]
		public FsmInt columnIndex;

		public override void OnEnter() {
            TileSystem ts = tileSystemComponent.Value as TileSystem;

			// Columns past the grid width are ignored and the action simply finishes.
			if(columnIndex.Value >= fnotecontainer.numberofcolumn)
			{
				Finish();
				return;
			}

			// GridInfo and Rowninfo are zero-based by row, so the one-based rowIndex is reduced by
			// 1; column indexes are used as given.
			fnotecontainer.gridinfo tempgridinfo = fnotecontainer.GridInfo[rowIndex.Value-1][columnIndex.Value];
			// Start, end and note data are copied out so they stay on hand after the loop below
			// resets these cells.
			fnotecontainer.gridinfo originalgridinfo = new fnotecontainer.gridinfo()
			{fill = tempgridinfo.fill, startgrid = tempgridinfo.startgrid, endgrid = tempgridinfo.endgrid, Mnoteinfo = tempgridinfo.Mnoteinfo};
			int startgrid = originalgridinfo.startgrid;
			int endgrid = originalgridinfo.endgrid;
                //IS THIS CELL ALREADY FILLED
			if(originalgridinfo.fill) //Yes
			{   //REMOVE AND SEPARATE
				// A group of -1 means ungrouped; any value from 0 up selects a list in GroupInfo.
				int tempgroup = originalgridinfo.Mnoteinfo.group;
                //REMOVE NOTE
				fnotecontainer.Rowninfo[rowIndex.Value-1].Remove(fnotecontainer.GridInfo[rowIndex.Value-1][columnIndex.Value].Mnoteinfo);

					int rowcount = fnotecontainer.Rowninfo[rowIndex.Value-1].Count;
					int afterremove = 0;
                    //THIS NOTE IS A PART OF GROUP
					if(tempgroup >= 0)
					{
						// Group entries are keyed by the note's start column, so the lookup uses
						// startgrid rather than the clicked column.
						fnotecontainer.noterowcol removedItem = fnotecontainer.GroupInfo[tempgroup].Find
								(item => item.col == startgrid && item.row == rowIndex.Value);
						fnotecontainer.GroupInfo[tempgroup].Remove(removedItem);
						afterremove = fnotecontainer.GroupInfo[tempgroup].Count;
					}

                //THIS NOTE AND INFLUENCED
				for(int i = startgrid ; i <= endgrid ; i++)
				{
					// Every column the note spans is erased and reset, not only the clicked one.
					ts.EraseTile(rowIndex.Value, i);
					
					ts.RefreshSurroundingTiles(rowIndex.Value, i);
					fnotecontainer.GridInfo[rowIndex.Value-1][i].resetgrid();
				}
                //GROUP FLAG
				if(tempgroup >= 0)
                {   //SEPARATE GROUP
					// Remaining members are split by column alone, relative to the deleted note's
					// start column.
					List<fnotecontainer.noterowcol> membersAfter = 
						fnotecontainer.GroupInfo[tempgroup].FindAll(item => item.col > startgrid);

					List<fnotecontainer.noterowcol> membersBefore = 
						fnotecontainer.GroupInfo[tempgroup].FindAll(item => item.col < startgrid);
					
					if(membersBefore.Count == 1)
					{
						// A lone member on the earlier side is ungrouped. Its note info is removed
						// from its row list, given group -1 and added back, so the row list holds
						// the updated value.
						var temp = fnotecontainer.GridInfo[membersBefore[0].row-1][membersBefore[0].col].Mnoteinfo;
						fnotecontainer.Rowninfo[membersBefore[0].row-1].Remove(temp);
						fnotecontainer.GridInfo[membersBefore[0].row-1][membersBefore[0].col].Mnoteinfo.group = -1;
						fnotecontainer.Rowninfo[membersBefore[0].row-1].Add(fnotecontainer.GridInfo[membersBefore[0].row-1][membersBefore[0].col].Mnoteinfo);
						int gridrow = membersBefore[0].row;
						int gridcol = membersBefore[0].col;
						fnotecontainer.noterowcol tempitem = fnotecontainer.GroupInfo[tempgroup].Find
								(item => item.col == gridcol && item.row == gridrow);
						fnotecontainer.GroupInfo[tempgroup].Remove(tempitem);
					}
                    //GREATER THAN ME
					if(membersAfter.Count == 1)
					{
						// The same ungrouping applies to a lone later member. For example, with
						// members at columns 2, 5, 9 and 12 and column 5 deleted, column 2 is
						// ungrouped and columns 9 and 12 move to a new group.
						var temp = fnotecontainer.GridInfo[membersAfter[0].row-1][membersAfter[0].col].Mnoteinfo;
						fnotecontainer.Rowninfo[membersAfter[0].row-1].Remove(temp);
						fnotecontainer.GridInfo[membersAfter[0].row-1][membersAfter[0].col].Mnoteinfo.group = -1;
						fnotecontainer.Rowninfo[membersAfter[0].row-1].Add(fnotecontainer.GridInfo[membersAfter[0].row-1][membersAfter[0].col].Mnoteinfo);
						fnotecontainer.GroupInfo[tempgroup].Remove(membersAfter[0]);
					}
					else
					{
                        //SPLIT INTO 2 GROUPS
						fnotecontainer.GroupInfo.Add(new List<fnotecontainer.noterowcol>());
						
						// The new group is the list just appended, at index Count - 1; with no
						// later members it stays empty.
						int newgroup = fnotecontainer.GroupInfo.Count - 1;
						foreach (fnotecontainer.noterowcol i in membersAfter)
						{
							fnotecontainer.Rowninfo[i.row-1].Remove(fnotecontainer.GridInfo[i.row-1][i.col].Mnoteinfo);
							fnotecontainer.GridInfo[i.row-1][i.col].Mnoteinfo.group = newgroup;
							fnotecontainer.Rowninfo[i.row-1].Add(fnotecontainer.GridInfo[i.row-1][i.col].Mnoteinfo);
							
							fnotecontainer.GroupInfo[newgroup].Add(i);
							fnotecontainer.GroupInfo[tempgroup].Remove(i);
						}
					}
				}
                //ANY LINE REFERENCES THE OLD CELL?
				var templinerowcol = new fnotecontainer.rowcol(){row = rowIndex.Value,col = startgrid};
                // Matches are collected into separate lists and removed afterwards, so
                // grouplinesinfo is never changed while it is being searched.
                List<fnotecontainer.groupline> linesEndingHere = fnotecontainer.grouplinesinfo.FindAll(item => (
                    item.lineendrowcol == templinerowcol));
                foreach (fnotecontainer.groupline Mitem in linesEndingHere)
                {
                    fnotecontainer.grouplinesinfo.Remove(Mitem);
                }
                List<fnotecontainer.groupline> linesStartingHere = fnotecontainer.grouplinesinfo.FindAll(item => (
                    item.linestartrowcol == templinerowcol));
                foreach (fnotecontainer.groupline Mitem in linesStartingHere)
                {
                    fnotecontainer.grouplinesinfo.Remove(Mitem);
                }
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
