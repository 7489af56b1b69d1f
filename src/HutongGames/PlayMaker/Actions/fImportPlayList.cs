/*
 * Loads the SongInfo text resource and appends one playlist entry to
 * fplayListContainer.playlistinfo for every eight non-empty lines. Other actions then find an
 * entry by its title or through currentplaylistindex to get bpm and bar timing.
 */
using UnityEngine;
using System;
using System.Globalization;



namespace HutongGames.PlayMaker.Actions
{
    //[NOTE]: For now all the import actions are for translating the txt to a certain information for specific uses.
    [ActionCategory("Schemata")]

    [Tooltip("Extract Editor Playlist")]
    public class fImportPlayList : FsmStateAction
    {
        public override void OnEnter()
        {
            string path = @"SongInfo";
            string text = Resources.Load(path).ToString();

            if (text.Length == 0)
            {
                Finish();
                return;
            }

            // Splitting on both \n and \r with empty entries removed drops blank lines and CRLF
            // pairs, so the fields only need to be on consecutive non-empty lines.
            string[] lines = text.Split(new string[] { "\n", "\r" }, StringSplitOptions.RemoveEmptyEntries);

            int nooflines = lines.Length;

            //can't find file in level folder
            if (nooflines == 0)
            {
                return;
            }
          

            int index = 0;
            // Each pass reads eight lines in a fixed order: title, duration, bar count, bpm, then
            // real and normalised time per bar and per beat. The bar count and bpm must parse as
            // integers.
            while (index < nooflines)
            {
                fplayListContainer.playlist singleplaylist = new fplayListContainer.playlist();
                singleplaylist.titlename = Convert.ToString(lines[index++]);
                singleplaylist.songduration = Convert.ToDouble(lines[index++], CultureInfo.InvariantCulture);
                singleplaylist.numofbars = Convert.ToInt32(lines[index++]);
                singleplaylist.bpm = Convert.ToInt32(lines[index++]);
                singleplaylist.realtimeperbar = Convert.ToDouble(lines[index++], CultureInfo.InvariantCulture);
                singleplaylist.normtimeperbar = Convert.ToDouble(lines[index++], CultureInfo.InvariantCulture);
                singleplaylist.realtimeperbeat = Convert.ToDouble(lines[index++], CultureInfo.InvariantCulture);
                singleplaylist.normtimeperbeat = Convert.ToDouble(lines[index++], CultureInfo.InvariantCulture);
                fplayListContainer.playlistinfo.Add(singleplaylist);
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
