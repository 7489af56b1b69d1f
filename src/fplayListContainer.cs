/*
 * Holds global playlist state in static fields: a list of song entries with their timing data, the
 * current file name, and the current entry's index, which starts at -1, outside any list index.
 */
using System.Collections.Generic;
using UnityEngine;

    public static class fplayListContainer
    {
    public class playlist
    {
        public string titlename;
        public double songduration;
        public int numofbars;
        public int bpm;
        public double realtimeperbar;
        public double normtimeperbar;
        public double realtimeperbeat;
        public double normtimeperbeat;
    }
    public static string currentfilename;
    public static List<playlist> playlistinfo = new List<playlist>();
    public static int currentplaylistindex=-1;
    }
