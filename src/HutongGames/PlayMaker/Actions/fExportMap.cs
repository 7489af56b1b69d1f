/*
 * Writes the current song's level file: a five-line header, a line of per-lane note counts, then
 * one comma-separated line per note, lane by lane. Song facts come from the playlist entry at
 * fplayListContainer.currentplaylistindex and from the clip on Music, and notes come from the
 * shared fnotecontainer.Rowninfo lists. The file takes its name from
 * fplayListContainer.currentfilename, which fImportfile sets, and fImportfile reads this layout
 * back, skipping the first six lines.
 */
using UnityEngine;
using System;
using System.Globalization;



namespace HutongGames.PlayMaker.Actions
{
    [Tooltip("I forgot to comment on this FSM action")]
    [ActionCategory("Schemata")]

    

    //Class name must match file name.
    public class fExportMap : FsmStateAction
    {
        [ObjectType(typeof(System.Object))]
        [Tooltip("Music Object")]
        public GameObject Music;
        int TimeSigniture = fnotecontainer.TimeSigniture;
        double NumSecondsPerMin = fnotecontainer.NumSecondsPerMin;

        /// <summary>
        /// Gives a note's length as a share of one bar's time: with bartiming 2.0 a quarter gives
        /// 0.5 and an eighth 0.25, while any other type gives 0, so its end time equals its start.
        /// </summary>
        private double timeofnote(fnotecontainer.notetype mnotetype, double bartiming)
        {
            switch (mnotetype)
            {
                case fnotecontainer.notetype.oneeight:
                    return bartiming / 8;

                case fnotecontainer.notetype.onequarter:
                    return bartiming / 4;

                case fnotecontainer.notetype.onehalf:
                    return bartiming / 2;

                case fnotecontainer.notetype.one:
                    return bartiming;

                default:
                    return 0;
            }
        }

        public override void OnEnter()
        {
            // An index of -1 means no playlist entry is selected, for example when the imported
            // title matched none, so there is no bar timing to write.
            if (fplayListContainer.currentplaylistindex == -1)
            {
                Finish();
                return;
            }

            int playlistindex = fplayListContainer.currentplaylistindex;
            Double trackbpm = fplayListContainer.playlistinfo[playlistindex].bpm;
            AudioSource audiosrc = Music.GetComponent<AudioSource>();
            double songtime = audiosrc.clip.length;
            Debug.Log(songtime);

            double timeperbar = fplayListContainer.playlistinfo[playlistindex].normtimeperbar;

            

            TxtParser tp = new TxtParser();
            string origin = System.String.Empty;

            //for the folder structure = i.e Category/Filename.txt try break the category
            string folder = @"Level_1/";
            string filename = fplayListContainer.currentfilename;

            // CreateFile has to come before every write and closefile after the last one; all the
            // writes below go to this one file.
            tp.CreateFile(folder, filename);
            origin += fplayListContainer.playlistinfo[playlistindex].titlename;
            origin += "\r\n";
            origin += songtime.ToString(CultureInfo.InvariantCulture);
            origin += "\r\n";
            int numofbars = fplayListContainer.playlistinfo[playlistindex].numofbars;
            origin += numofbars.ToString();
            origin += "\r\n";
            origin += fplayListContainer.playlistinfo[playlistindex].realtimeperbar.ToString(CultureInfo.InvariantCulture);
            origin += "\r\n";
            // The last header line is the fraction of the song one bar takes, e.g. 0.025 for 40
            // bars; it is float division, so zero bars gives infinity instead of throwing.
            origin += (1.0f/numofbars).ToString(CultureInfo.InvariantCulture);
            origin += "\r\n";
            
            tp.write(origin);
            origin = string.Empty;

            // The count line has seven comma-separated values, one for each Rowninfo list 0 to 6,
            // and the last one has no trailing comma.
            for (int i = 0; i < 6; i++)
            {
                origin += fnotecontainer.Rowninfo[i].Count.ToString();
                origin += ",";
                
            }
            
            origin += fnotecontainer.Rowninfo[6].Count.ToString();
            origin += "\r\n";
            
            tp.write(origin);
            origin = string.Empty;

            fnotecontainer.INVNoteinfoComparer myinvnoteinfoclass = new fnotecontainer.INVNoteinfoComparer();

            for (int i = 0; i < GlobalData.LaneNum; i++)
            {

                // Sorting reorders the shared lane list itself, so notes that fGroupNotes removed
                // and re-added at the end are written in comparer order, not in insertion order.
                fnotecontainer.Rowninfo[i].Sort(myinvnoteinfoclass);

                for (int j = 0; j < fnotecontainer.Rowninfo[i].Count; j++)
                {
                    origin += System.Convert.ToString(fnotecontainer.Rowninfo[i][j].timing, CultureInfo.InvariantCulture);
                    origin += ",";

                    // The end time is the start plus the length from timeofnote; with timing 1.5,
                    // a half note and timeperbar 2.0 it is 2.5.
                    origin += System.Convert.ToString(fnotecontainer.Rowninfo[i][j].timing + timeofnote(fnotecontainer.Rowninfo[i][j].type, timeperbar), CultureInfo.InvariantCulture);
                    origin += ",";

                    // Lanes are written 1-based, which matches the tile rows the editor uses,
                    // where row 0 holds no notes.
                    origin += i+1;
                    origin += ",";
                    origin += System.Convert.ToString((int)fnotecontainer.Rowninfo[i][j].type);
                    origin += ",";

                    origin += System.Convert.ToString(fnotecontainer.Rowninfo[i][j].group);
                    origin += ",";

                    origin += System.Convert.ToString(fnotecontainer.Rowninfo[i][j].state);
                    origin += ",";
                    
                    origin += System.Convert.ToString(fnotecontainer.Rowninfo[i][j].columnnum);
                    origin += "\r\n";
                    tp.write(origin);
                    origin = string.Empty;
                }
            }

            tp.closefile();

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
