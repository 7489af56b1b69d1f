/*
 * Rebuilds the editor from a level file. It first empties the tile system and the shared grid,
 * lane, group and line lists, then reads the file at fOpenFile.m_textPath. The first line names
 * the audio clip to load and the playlist entry to select. Lines from the seventh onward are
 * notes: each is painted across its span and pushed into the note container, and grouped notes are
 * also collected with their world positions. After all notes are read, GroupInfo is rebuilt
 * indexed by group number, and consecutive notes of each group are joined by group lines.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;

namespace Rotorz.Tile.PlayMakerActions
{
    //[NOTE]: For now all the import actions are for translating the txt to a certain information for specific uses.
    [HutongGames.PlayMaker.ActionCategory("Schemata")]
    [HutongGames.PlayMaker.Tooltip("Import File")]

    public class fImportfile : HutongGames.PlayMaker.FsmStateAction
    {
        [HutongGames.PlayMaker.RequiredField]
        // tell PlayMaker what type of object we're storing in this variable so it can be set in the Fsm editor.
        [HutongGames.PlayMaker.ObjectType(typeof(TileSystem))]
        [HutongGames.PlayMaker.Tooltip("The tile system component.")]
        public HutongGames.PlayMaker.FsmObject tileSystemComponent;

        // the item to find, assign this in the Unity Inspector
        [HutongGames.PlayMaker.Tooltip("The brush; a value of `null` indicates that tile should be erased.")]
        [HutongGames.PlayMaker.ObjectType(typeof(Brush))]
        public HutongGames.PlayMaker.FsmObject brush;

        [HutongGames.PlayMaker.ObjectType(typeof(Brush))]
        [HutongGames.PlayMaker.Tooltip("The brush; a value of `null` indicates that tile should be erased.")]
        public HutongGames.PlayMaker.FsmObject beatbrush;

        [HutongGames.PlayMaker.Tooltip("Music Object")]
        [HutongGames.PlayMaker.ObjectType(typeof(System.Object))]
        public GameObject Music;

        /// <summary>
        /// Holds one grouped note until every line has been read, because GroupInfo can be sized
        /// only once the highest group number is known.
        /// </summary>
        private struct importgroupinfo
        {
            public int row;
            public int col;
            public int group;
            public Vector3 worldpos;
        }


        /// <summary>
        /// Clears the editor, then rebuilds the tiles, notes and group lines from the level file
        /// chosen in fOpenFile.
        /// </summary>
        public override void OnEnter()
        {
            List<importgroupinfo> tempgroupinfo = new List<importgroupinfo>();

            TileSystem tilesystem = (tileSystemComponent.Value as TileSystem);

            tilesystem.EraseAllTiles();



            //Need to clear Editor Container Information away so that it wont append map.
            for (int i = 0; i < GlobalData.LaneNum; i++)
            {
                fnotecontainer.GridInfo[i].Clear();
            }
            for (int i = 0; i < GlobalData.LaneNum; i++)
            {
                fnotecontainer.Rowninfo[i].Clear();
            }

            fnotecontainer.grouplinesinfo.Clear();
            fnotecontainer.GroupInfo.Clear();

            fnotecontainer.InitGridInfo();
            fnotecontainer.InitRowInfo();
            Brush tileBrush = brush.Value as Brush;
            Brush tileBeatBrush = beatbrush.Value as Brush;


            TxtParser tp = new TxtParser();

            string[] lines = null;

            // A missing file ends the action after the clears. The editor is left empty, and the
            // previous playlist selection and file name stay unchanged.
            if (!System.IO.File.Exists(HutongGames.PlayMaker.Actions.fOpenFile.m_textPath))
            {
                Finish();
                return;
            }

            string txtfilename = HutongGames.PlayMaker.Actions.fOpenFile.m_textPath;
            string[] seperatetxtfilename = txtfilename.Split(new string[] { "\\", "/" },
                StringSplitOptions.RemoveEmptyEntries);

            // The file name is the last part of the path, split on either separator, and the
            // export writes back to this name.
            fplayListContainer.currentfilename = seperatetxtfilename[seperatetxtfilename.Length-1];

            // Lines are read whole, so a Windows line ending leaves no trailing \r in the fields.
            lines = System.IO.File.ReadAllLines(HutongGames.PlayMaker.Actions.fOpenFile.m_textPath);
            

            AudioSource songaudiosource = Music.GetComponent<AudioSource>();
            // The first line is the song title, which the export writes first. It is also the
            // Resources path of the clip, so a name with no matching AudioClip leaves clip null.
            // FindIndex below gives -1 when no playlist title matches, and the export, cursor and
            // grey-out actions then end at once.
            songaudiosource.clip = Resources.Load(lines[0]) as AudioClip;

            
            Debug.Log("lines[0] "+lines[0]);
            
            //Get the current playlist index in order to get bpm
            fplayListContainer.currentplaylistindex = fplayListContainer.playlistinfo.
                                            FindIndex(items => items.titlename == lines[0]);

            // Reading starts at index 6, past the five header lines and the count line that the
            // export writes.
            for (int i = 6; i < lines.Length; i++)
            {
                string[] delimited = lines[i].Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);

                // A blank or comma-only line splits to nothing and is skipped; any other line
                // needs at least seven fields.
                if (delimited.Length == 0)
                    continue;

                // The columns are read as row, type, notegroup, state and col. The start and end
                // times in columns 0 and 1 are not read.
                int row = Convert.ToInt32(delimited[2]);  //row
                int type = Convert.ToInt32(delimited[3]);
                int notegroup = Convert.ToInt32(delimited[4]);
                int state = Convert.ToInt32(delimited[5]);
                int col = Convert.ToInt32(delimited[6]); //col

                // Painting and PushNoteToContainer happen only when both brushes are set, but the
                // refresh below runs either way.
                if (tileBrush != null && tileBeatBrush != null)
                {
                    int index_tmp;
                    // The type sets the span from col onward: 0 covers 2 columns, 1 covers 4, 2
                    // covers 8 and 3 covers 16. Other values paint and push nothing.
                    switch (type)
                    {

                        case 0:
                            index_tmp = int.MinValue;

                            // Only eighth notes look at state: state 1 paints them with the beat
                            // brush, and any other state uses the normal brush.
                            if (state == 1) //change to long note
                            {
                                tileBeatBrush.Paint(tilesystem, row, col, index_tmp);
                                tileBeatBrush.Paint(tilesystem, row, col + 1, index_tmp);
                            }
                            else
                            {
                                tileBrush.Paint(tilesystem, row, col, index_tmp);
                                tileBrush.Paint(tilesystem, row, col + 1, index_tmp);
                            }

                            fnotecontainer.PushNoteToContainer(row, col, fnotecontainer.notetype.oneeight,
                                                                notegroup,state);
                            break;
                        
                        case 1:
                            index_tmp = int.MinValue;
                            // The loop plus the paint after it covers col to col + 3, which is
                            // four columns.
                            for (int l = 0; l < 3; l++)
                            {
                                tileBrush.Paint(tilesystem, row, col + l, index_tmp);
                            }
                            tileBrush.Paint(tilesystem, row, col + 3, index_tmp);
                            fnotecontainer.PushNoteToContainer(row, col, fnotecontainer.notetype.onequarter,
                                                                notegroup, state);
                            break;

                        case 2:
                            index_tmp = int.MinValue;
                            for (int l = 0; l < 7; l++)
                            {
                                tileBrush.Paint(tilesystem, row, col + l, index_tmp);
                            }
                            tileBrush.Paint(tilesystem, row, col + 7, index_tmp);
                            fnotecontainer.PushNoteToContainer(row, col, fnotecontainer.notetype.onehalf,
                                                                notegroup, state);
                            break;

                        case 3:
                            index_tmp = int.MinValue;
                            for (int l = 0; l < 15; l++)
                            {
                                tileBrush.Paint(tilesystem, row, col + l, index_tmp);
                            }
                            tileBrush.Paint(tilesystem, row, col + 15, index_tmp);

                            fnotecontainer.PushNoteToContainer(row, col, fnotecontainer.notetype.one,
                                                                notegroup, state);
                            break;
                    }
                    
                }
                // Each column of the span is refreshed so the neighbouring tiles update to the
                // newly painted ones.
                switch (type)
                {
                    case 0:
                        for (int l = 0; l < 2; l++)
                            tilesystem.RefreshSurroundingTiles(row, col + l);
                        break;
                    case 1:
                        for (int l = 0; l < 4; l++)
                            tilesystem.RefreshSurroundingTiles(row, col + l);
                        break;
                    case 2:
                        for (int l = 0; l < 8; l++)
                            tilesystem.RefreshSurroundingTiles(row, col + l);
                        break;
                    case 3:
                        for (int l = 0; l < 16; l++)
                            tilesystem.RefreshSurroundingTiles(row, col + l);
                        break;
                }


                // The group is read from column 4, the same column as notegroup.
                int groupnum = Convert.ToInt32(delimited[4]);

                //Checking Group Stuff
                if (groupnum != -1)
                {
                    TileIndex tileindex = new TileIndex();
                    tileindex.row = row;
                    tileindex.column = col;
                    // The world position is taken at the note's start column, which is where its
                    // group lines begin and end.
                    Vector3 worldpos = tilesystem.WorldPositionFromTileIndex(tileindex, true);
                    importgroupinfo temp = new importgroupinfo();
                    temp.row = row;
                    temp.col = col;
                    temp.group = groupnum;
                    temp.worldpos = worldpos;
                    tempgroupinfo.Add(temp);

                }
            }



            //Grouping
            int maxgroupnum;
            // With no grouped notes, GroupInfo stays empty after the clear.
            if (tempgroupinfo.Count != 0)
            {
                importgroupinfo temp = tempgroupinfo[0];
                maxgroupnum = temp.group;


                //Determine group individually check how large the array group
                foreach (importgroupinfo info in tempgroupinfo)
                {
                    if (maxgroupnum < info.group)
                        maxgroupnum = info.group;
                }

                // GroupInfo gets maxgroupnum + 1 lists so that a group's number is its index;
                // groups 0 and 3 give four lists, with lists 1 and 2 left empty.
                for (int d = 0; d < maxgroupnum + 1; d++)
                {
                    fnotecontainer.GroupInfo.Add(new List<fnotecontainer.noterowcol>());
                }


                //Set Individually group num
                foreach (importgroupinfo info in tempgroupinfo)
                {
                    // Notes go into their group's list in file order, with the row and column read
                    // from the file, and are sorted afterwards.
                    fnotecontainer.noterowcol temp1 = new fnotecontainer.noterowcol();
                    temp1.row = info.row;
                    temp1.col = info.col;
                    temp1.worldpos = info.worldpos;
                    fnotecontainer.GroupInfo[info.group].Add(temp1);
                }

                foreach (List<fnotecontainer.noterowcol> x in fnotecontainer.GroupInfo)
                {
                    // Empty lists, which come from unused group numbers, get no lines.
                    if (x.Count == 0)
                        continue;

                    // Notes are sorted before linking so that lines join neighbours in the
                    // comparer's order; a group of n notes gives n − 1 lines.
                    x.Sort(new fnotecontainer.noterowcolcomparer());
                    fnotecontainer.noterowcol prevgroupnote = new fnotecontainer.noterowcol();
                    for (int e = 0; e < x.Count; e++)
                    {
                        if (e == 0)
                        {
                            prevgroupnote.col = x[e].col;
                            prevgroupnote.row = x[e].row;
                            prevgroupnote.worldpos = x[e].worldpos;
                        }
                        else
                        {
                            fnotecontainer.rowcol startingrowcol = new fnotecontainer.rowcol();
                            startingrowcol.row = prevgroupnote.row;
                            startingrowcol.col = prevgroupnote.col;

                            fnotecontainer.rowcol currentrowcol = new fnotecontainer.rowcol();
                            currentrowcol.row = x[e].row;
                            currentrowcol.col = x[e].col;

                            fnotecontainer.groupline info = new fnotecontainer.groupline
                            {
                                linestart = prevgroupnote.worldpos,
                                lineend = x[e].worldpos,
                                linestartrowcol = startingrowcol,
                                lineendrowcol = currentrowcol
                            };

                            // Each line runs from the previous note to this one, and this note
                            // then becomes the previous note.
                            fnotecontainer.grouplinesinfo.Add(info);
                            prevgroupnote.row = x[e].row;
                            prevgroupnote.col = x[e].col;
                            prevgroupnote.worldpos = x[e].worldpos;
                        }
                    }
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
