/*
 * Holds the game's shared state in static fields: level data parsed from a text resource, per-lane
 * note queues, a fixed pool of note sprites, game flags, and score and health values. DataExtract
 * creates the containers and fills mList with Note records per lane. Init then stores scene
 * references and fills the sprite pool, so it has to run after DataExtract has created the pool
 * list. During play, StoreExportData moves notes from mList to mList_Reserve, live notes sit in
 * g_melodyNotes with sprites taken by GetObject, and KillOffNote hands those sprites back.
 * RefreshLevel rewinds all of this for a restart, and ClearAllData also empties the containers.
 */
using UnityEngine;
using System.Collections.Generic;
using Schemata;
using System;
using System.Globalization;

public static class GlobalData
{
    public const float SCALE_INC        = 0.5f;
    private static UIPanel[] panelParent;   // array of parent to attach the object

    private static UISprite[] spawnObj;     // array of note
    private static UISprite[] spawnLocation;// spawn point (tracker)

    private static Color[] noteColor;   // color of note

    public static string g_Filename;
    public static Schemata.SCENE g_SceneBeforeHowToPlay;

    /// <summary>
    /// Per-lane lists of notes currently in play. InitContainers creates them with a capacity of
    /// MAX_CAPACITY each, and KillOffNote removes entries from them.
    /// </summary>
    public static List<List<GameData>> g_melodyNotes = null;

    public const int LaneNum = 7;
    public const int NoteTypes = 2;

    /// <summary>
    /// Per-lane offset from the spawn marker to the end marker, in local coordinates. Init fills it
    /// and GetStartEndVector reads it.
    /// </summary>
    private static Vector3[] startToEndVec = new Vector3[LaneNum];

    public static float g_actualAudioTime = 0;      // actual audio time that play throughout the song
    public static float g_currAudioTime   = 0;      // ++ if pause
	public static float g_swipeTime = 0.6f;
    public static bool g_gameStart  = false;
    public static bool g_gamePause  = false;
    public static bool g_gameRestart = false;
    public static bool g_gameEnd    = false;
    public static bool g_nextSong   = false;
    public static bool g_prevSong   = false;

    public static bool g_inTransition = false;
    public static bool g_gameWin    = false;

    public static int g_audioIsMute = 0;

    /// <summary>
    /// Sum of the per-lane counts on the header line, set by DataExtract.
    /// </summary>
    public static int g_TotalNotes  = 0;

    /// <summary>
    /// DataExtract tracks the highest swipe ID here and then adds one.
    /// </summary>
    public static int max_swipe = 0;

    public static Schemata.SCENE g_CurrScene = Schemata.SCENE.e_SPLASH;
    public static Schemata.SCENE g_PrevScene= Schemata.SCENE.e_SPLASH;
    public static Schemata.SCENE g_NextScene= Schemata.SCENE.e_SPLASH;
    public static bool g_outroTransition = false;
    public static bool g_gameFinished = false;
    /// <summary>
    /// Runtime record for one note in play. It links a pooled sprite to its timing, colours and
    /// swipe data, and prevData can point to another record.
    /// </summary>
    public class GameData
    {
        public UISprite gameObj;
        public float spawnTime, endTime, startTime;

        public short poolIndex;
        public bool isBeatNote;

        /// <summary>
        /// NON_SWIPE (-1) marks a note that belongs to no swipe and has no previous lane.
        /// </summary>
        public int swipeID = NON_SWIPE;
        public int prevLane = NON_SWIPE;
        public UISprite swipeObj;

        public UISprite attachedToObj;
        public Color startColor, endColor, initialColor;
        public Vector3 lastKilledPosition;

        public float diffNormTime;

        public GameData prevData;

        public GameData () 
        {
            
        }

        /// <summary>
        /// Shakes the sprite's scale along x, timed as a fraction of the bar duration. For example,
        /// a bar of 2 s gives a 0.3 s shake.
        /// </summary>
        public void Animate ()
        {
            Debug.LogError ("animating..");
            float intensity = 0.41234f;
            Vector3 vec = new Vector3 (intensity, 0.0f, 0.0f);
            iTween.ShakeScale (gameObj.gameObject, vec, 
                               0.15f * mBarDuration);
        }

        public void Shrink ()
        {
            // Removes any running iTween first, so that a shake in progress cannot overwrite the
            // scale set below.
            if (gameObj.GetComponent<iTween> ()) 
                UnityEngine.Object.Destroy (gameObj.GetComponent<iTween> ());
            
            Vector3 vec = this.gameObj.transform.localScale;
            // The clamp range is [0, current x], so 0.3 becomes 0.25 and 0.03 becomes 0. The y
            // scale is copied from the new x.
            vec.y = vec.x = Mathf.Clamp (vec.x - 0.05f, 0.0f, vec.x);
            this.gameObj.transform.localScale = vec;
        }
    };

    public const int NON_SWIPE = -1;

    /// <summary>
    /// Splitting on both characters with RemoveEmptyEntries means that a "\r\n" pair produces no
    /// blank line.
    /// </summary>
    private static string[] mNewLine = new string[]{"\n", "\r"};

    /// <summary>
    /// Resets score, health, timing and game-state flags for a new attempt. Scene and transition
    /// flags are left untouched.
    /// </summary>
    public static void RestartStats () 
    {
        g_bonusAccum = 0;
        g_bonusCounter = 0;
        // This allocates a new array instead of zeroing the old one. Any code still holding the
        // previous array will not see the live values.
        g_overpressTime = new float[LaneNum];
        g_penaltyTime = 0.0f;
        g_health = 1.0f;
        g_comboStreak = 0;
        g_maxComboStreak = 0;
        g_hits          = 0;
        g_misses        = 0;
        g_streak        = 0;
        g_actualAudioTime = 0;
        g_currAudioTime = 0;
        g_gameStart     = false;
        g_gamePause     = false;
        g_nextSong      = false;
        g_prevSong      = false;
        g_gameWin       = false;
        g_gameRestart = false;
        g_gameEnd = false;
    }

    /// <summary>
    /// RefreshLevel runs first because it needs the lane and note lists to return live sprites to
    /// the pool before ClearContainers empties those lists.
    /// </summary>
    public static void ClearAllData () 
    {
        Debug.Log ("GlobalData.cs: ClearAllData()");
        RefreshLevel ();
        ClearContainers ();
    }
        
    /// <summary>
    /// Expects these lines in order: song title, audio duration, total revolutions, bar duration,
    /// normalised bar duration, then seven comma-separated per-lane note counts. After that comes
    /// one note per line as start, end, 1-based lane, brush, swipe ID and beat flag. Every early
    /// return leaves the containers that InitContainers just created empty.
    /// </summary>
    public static void DataExtract () 
    {
        InitContainers ();
        
        if (g_Filename.Length == 0) 
            return;

        String input = Resources.Load (g_Filename).ToString ();
        if (input.Length == 0) 
            return;
        
        String[] lines = input.Split(mNewLine, System.StringSplitOptions.RemoveEmptyEntries);
         
        UInt32 numLines = (UInt32)lines.Length; 
        if (numLines == 0) 
            return;

        int formatIndex = 0;
        mSongTitle = lines[formatIndex++];
        mAudioDuration = Convert.ToSingle (lines[formatIndex++], CultureInfo.InvariantCulture);
        mTotalRev = Convert.ToSingle (lines[formatIndex++], CultureInfo.InvariantCulture);
        mBarDuration = Convert.ToSingle (lines[formatIndex++], CultureInfo.InvariantCulture);
        mBarDurationNorm = Convert.ToSingle (lines[formatIndex++], CultureInfo.InvariantCulture);
        // The bars-per-revolution value is not read from the file; it is always 1.
        mBarsPerRev = 1;

        string[] totalPerLane =  lines[formatIndex++].Split (new char[] {','});
        // If the count line does not hold exactly LaneNum values, the method returns with mList
        // holding no lane lists at all.
        if (totalPerLane.Length != LaneNum) 
            return;

        g_TotalNotes = 0;
        max_swipe = 0;
        for (int i = 0; i < LaneNum; i++) 
        {
            int numNotesPerLane = Convert.ToInt32 (totalPerLane [i]);
            g_TotalNotes += numNotesPerLane;
            // Each lane list is pre-sized to its declared count. The file is not checked against
            // these counts.
            mList.Add(new List<Note>(numNotesPerLane));
            mList_Reserve.Add(new List<Note>(numNotesPerLane));
        }
        mVisualDistNormTime = mBarDurationNorm; 

        for (; formatIndex < numLines; formatIndex++) 
        {
            if (lines[formatIndex].Length > 0) 
            {
                string[] fields = lines[formatIndex].Split (new char[] {','});
                // The file numbers lanes from 1, so lane 3 becomes index 2, which is also cast to
                // the note's track.
                int whichList = Convert.ToInt32 (fields [2])-1;
                Note note = new Note ();
                note.mStartTime = Convert.ToSingle (fields [0], CultureInfo.InvariantCulture);
                note.mEndTime = Convert.ToSingle (fields [1], CultureInfo.InvariantCulture);
                note.mAT = (AUDIO_TRACK)whichList;
                note.mBrushType = (BRUSH)Convert.ToUInt16 (fields [3]);
                // Notes spawn one visual distance before their start time. For example, start 3.0
                // with mBarDurationNorm 0.5 gives a spawn time of 2.5.
                note.mSpawnTime = (note.mStartTime - mVisualDistNormTime);
                note.mSwipeID = Convert.ToInt32 (fields [4]);
                note.isBeatNote = Convert.ToInt16 (fields[5])!= 0;
                max_swipe = Mathf.Max (max_swipe, note.mSwipeID);
                mList[whichList].Add (note);
            }
        }
        // max_swipe becomes the count of swipe IDs (highest ID + 1), suitable for sizing per-swipe
        // arrays.
        max_swipe++;
    }
    /***************************************************************************
    Desc    : These group of method are just getters to variables that we need.

    Return	: Time or Position.
    ***************************************************************************/
    public static float GetVisualDistTiming () 
    {
        return mVisualDistNormTime;
    }

    public static Vector3 GetStartEndVector (int index) 
    { 
        return startToEndVec[index];
    }

    /// <summary>
    /// Hands out a reference to the live mList, so changes the caller makes to its lanes change
    /// GlobalData's data.
    /// </summary>
    public static void GetDataList (ref List< List<Note> > list) 
    {
        list = mList; // oringal data list
    }

    public static float GetTotalRevolution () 
    {
        return mTotalRev;
    }

    public static uint GetBarPerRev () 
    {
        return mBarsPerRev;
    }

    public static float GetBarDuration () { return mBarDuration; }
    public static float GetBarNormDuration () { return mBarDurationNorm; }

    public static float GetRevolutionDuration () 
    {
        return mBarDuration * mBarsPerRev;
    }

    /// <summary>
    /// The bar duration cancels out, leaving mBarsPerRev / mTotalRev. With mBarsPerRev at 1 and 4
    /// revolutions, the result is 0.25.
    /// </summary>
    public static float GetRevolutionNormDuration () 
    {
        return GetRevolutionDuration () 
            / (mTotalRev * mBarDuration);
    }
    /*************************
    end - getter method
     *********************/
    /***************************************************************************
    Desc    : This method nullifies whatever properties are stored in g_melodyNotes[i][j]

    Return	: Nothing.
    ***************************************************************************/
    public static void KillOffNote (int i, int j) 
    {
        // Removing element j shifts later entries down. For that reason, callers that kill several
        // notes walk each lane from the back, as RefreshLevel does.
        UISprite gameObj = g_melodyNotes [i][j].gameObj;
        short poolIndex  = g_melodyNotes [i][j].poolIndex;
        //killed animation
        if (gameObj.GetComponent<TweenColor> ()) 
        {
            // The TweenColor is stopped before its settings are replaced, so that the new from, to
            // and duration values take effect when Play restarts it.
            gameObj.GetComponent<TweenColor> ().enabled = false;
            // The existing TweenColor, stopped, is set up again to play a short grey-to-white
            // flash when the note is killed.
            TweenColor tc = gameObj.GetComponent<TweenColor> ();
            tc.from = Color.grey;  
            tc.to = Color.white;  
            tc.duration = 0.01f;  
            tc.style = UITweener.Style.Once;  
            tc.Play (); 
        }

        if (gameObj.GetComponent<LineRenderer> ()) 
            UnityEngine.Object.Destroy (gameObj.GetComponent<LineRenderer> ());
        gameObj.enabled = false;

        // Resets the sprite and marks its pool slot free. The GameData entry itself is removed on
        // the next line.
        ReturnObject (ref gameObj, ref poolIndex);


        // Remove matches by reference and deletes the first occurrence of this record in the lane.
        g_melodyNotes[i].Remove (g_melodyNotes[i][j]);
    }

    /// <summary>
    /// Moves the lane's head note to the back of the reserve list. The lane must not be empty.
    /// Because notes leave strictly from the front, the reserve list keeps the original order,
    /// which RefreshLevel relies on.
    /// </summary>
    public static void StoreExportData (int index) 
    {
        mList_Reserve [index].Add (mList [index] [0]);
        mList [index].RemoveAt (0);
    }

    /***************************************************************************
    Desc    : This method will put all the info in the begining setting of the 
    game. All parameters will reinitialize.

    Return	: Nothning.
    ***************************************************************************/
    public static void RefreshLevel () 
    {
        //restart all stats
        GlobalData.RestartStats ();

        ///put back all the data back to inital state
        for (int i=0; i<LaneNum; i++) 
        {
            // Notes already played sit in the reserve list in their original order, so appending
            // the remaining notes after them rebuilds each lane's full sequence.
            mList_Reserve[i].AddRange (mList[i]);
        }

        /// remove in-transits notes
        for (int i = 0; i < LaneNum; i++) 
        {
            // Walks backwards so that each removal inside KillOffNote leaves the remaining indexes
            // valid.
            for (int j = g_melodyNotes [i].Count - 1; j >= 0; j--) 
            {
                KillOffNote (i, j);
            }
            mList[i].Clear ();
        }
        // Copies the rebuilt sequence back into mList, then empties the reserve for the next run.
        for (int i=0; i<LaneNum; i++) 
        {
            mList[i].AddRange (mList_Reserve [i]);
        }
        for (int i=0; i<LaneNum; i++) 
        {
            mList_Reserve [i].Clear ();
        }
    }

    /// <summary>
    /// Resets every sprite that is marked as in use and frees all pool slots. The g_melodyNotes
    /// lists are left as they are.
    /// </summary>
    public static void ClearAllNotes () 
    {
        for (int i = 0; i < POOLSIZE; ++i) 
        {
            if (mPoolUsed [i] == eObject.e_IN_USED) 
            {
                UISprite obj = GlobalData.mObjectPool [i];
                GlobalData.ResetObjectValue (ref obj);
            }
            GlobalData.mPoolUsed [i] = eObject.e_FREE;
        }

    }

    public static float GetAudioDuration () 
    {
        return mAudioDuration;
    }

    /// <summary>
    /// Copies the clip from a scene object whose name matches the song title set by DataExtract
    /// into the given source, with looping turned off.
    /// </summary>
    public static void LoadAudio (ref AudioSource audio) 
    {
        mSongTitle = mSongTitle.TrimEnd (new char[] {'\r', '\n'});
        Debug.Log ("searching for gameobject called: " + mSongTitle);
        // If no object has that name, nothing is logged and the audio source is left unchanged.
        GameObject audioSrcObj = GameObject.Find (mSongTitle);
        if (audioSrcObj) 
        {
            AudioSource audioComponent = audioSrcObj.GetComponent<AudioSource> ();
            if (audioComponent)
            {
                if (!audioComponent.clip) 
                {
                    Debug.LogError ("missing audio clip!");
                }
                audio.clip = audioComponent.clip;
                audio.loop = false;
            }
            else 
            {
                Debug.LogError ("missing audio component!");
            }
        }
    }

    /// <summary>
    /// Stores the scene references, resets the timing and score fields, and computes each lane's
    /// spawn-to-end vector. It then adds POOLSIZE (64) clones to mObjectPool, so InitContainers
    /// must already have created that list.
    /// </summary>
    public static void Init (ref UIPanel[] parent, ref UISprite[] masterObj, ref UISprite[] spawnPt, ref UISprite[] end, ref Color[] color) 
    {
        panelParent   = parent;

        spawnObj        = masterObj;
        spawnLocation   = spawnPt;
        noteColor       = color;

        g_actualAudioTime = 0;
        g_currAudioTime = 0;
        g_gameStart     = false;
        g_gamePause     = false;
        g_nextSong      = false;
        g_prevSong      = false;

        g_comboStreak   = 0;
        g_hits          = 0;
        g_misses        = 0;
        g_streak        = 0;

        for (int i = 0; i < LaneNum; ++i) 
        {
            startToEndVec [i] = end[i].transform.localPosition - spawnPt [i].transform.localPosition;
        }

        for (int i = 0; i < POOLSIZE; ++i) {
            // Every pooled sprite is cloned from the first master object and starts hidden and
            // free.
            UISprite newObj = (UISprite) UnityEngine.Object.Instantiate (masterObj [0]);
            ResetObjectValue (ref newObj);
            mObjectPool.Add (newObj);
            mPoolUsed [i] = eObject.e_FREE;
        }
    }

    public static int GetParentLayerValue (int index) 
    {
        return panelParent [index].gameObject.layer;
    }

    public static Transform GetParentTransform (int index) 
    {
        return panelParent [index].transform;
    }

    public static Color GetColor (int index) 
    {
        return noteColor [index];
    }

    /// <summary>
    /// A List's capacity only grows past its starting 128 once more than 128 items were held at one
    /// time, and removing items does not shrink it. So this reports whether the lane has ever
    /// overflowed.
    /// </summary>
    public static bool OverCapacity (int index) 
    {
        return GlobalData.g_melodyNotes [index].Capacity > MAX_CAPACITY;
    }

    /// <summary>
    /// Hands out sprites round-robin. The search starts at the slot after the last one handed out
    /// and wraps at POOLSIZE, so with getObjectIter at 63 the search begins at 0. It stops when it
    /// comes back round to getObjectIter.
    /// </summary>
    public static void GetObject (out UISprite obj, out short index, bool useCollider) 
    {
        //search from getObjectIter to the back
        int iter = ((getObjectIter + 1) == POOLSIZE) ? 0 : getObjectIter + 1;
        while (iter != getObjectIter)
        {
            if (mPoolUsed [iter] == eObject.e_FREE) 
            {
                mPoolUsed [iter] = eObject.e_IN_USED;
                obj = mObjectPool [iter];
                index = (short)(iter);
                mObjectPool [iter].gameObject.SetActive (true);
                mObjectPool [iter].enabled = true;
                if (useCollider && mObjectPool [iter].GetComponent<CircleCollider2D> ()) 
                {
                    mObjectPool [iter].GetComponent<CircleCollider2D> ().enabled = true; 
                    mObjectPool [iter].GetComponent<CircleCollider2D> ().isTrigger = true;
                }
                getObjectIter = iter;
                return;
            } else 
            {
                iter++;
                iter = (iter == POOLSIZE) ? 0 : iter;
            }
        }
        // If no free slot was found, the caller receives a null sprite and index 0.
        index = 0;
        obj = null;
    }

    /// <summary>
    /// The caller must pass the index it got from GetObject, because the slot is freed by index and
    /// not by matching the object.
    /// </summary>
    public static void ReturnObject (ref UISprite obj, ref short index) 
    {
        ResetObjectValue (ref obj);
        mPoolUsed [index] = eObject.e_FREE;
    }

    /// <summary>
    /// Returns a sprite to its hidden starting state: full alpha, unit scale, under the first
    /// master object's parent and at its position and rotation, with the collider turned off.
    /// </summary>
    private static void ResetObjectValue (ref UISprite obj) 
    {
        obj.alpha = 1.0f;

        obj.transform.parent = GlobalData.spawnObj[0].transform.parent;
        obj.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
        obj.transform.rotation = spawnObj [0].transform.rotation;
        obj.gameObject.SetActive (false);

        obj.transform.position = spawnObj [0].transform.position;

        if (obj.GetComponent<LineRenderer> ()) 
        {
            // Both line ends are placed at the object's position, so nothing is drawn if the
            // renderer is turned on again.
            obj.GetComponent<LineRenderer> ().SetPosition (0, obj.gameObject.transform.position);
            obj.GetComponent<LineRenderer> ().SetPosition (1, obj.gameObject.transform.position);
            obj.GetComponent<LineRenderer> ().enabled = false;
        }

        if (obj.GetComponent<TweenAlpha> ()) 
            UnityEngine.Object.Destroy (obj.GetComponent<TweenAlpha> ()); 
        // The scale tween is rewound rather than destroyed, so it stays on the sprite for reuse.
        // The alpha tween, by contrast, is removed.
        if (obj.GetComponent<TweenScale> ()) 
        {
            obj.GetComponent<TweenScale> ().ResetToBeginning ();
            obj.GetComponent<TweenScale> ().enabled = false; 
        }
        if (null != obj.collider2D) {
            obj.collider2D.enabled = false;
            obj.collider2D.isTrigger = false;
        }
    }

    public static Vector3 GetSpawnLocation_Local (int index) 
    {
        return GlobalData.spawnLocation [index].transform.localPosition;
    }

    public static Vector3 GetSpawnLocation_World(int index) 
    {
        return GlobalData.spawnLocation [index].transform.position;
    }

    public static void GetSpawnObj (int index, ref UISprite obj) 
    {
        obj = GlobalData.spawnObj [index];
    }
    /**********************
    end - game object pooling
     **********************/
    private static void ClearContainers () 
    {
        Debug.Log ("GlobalData.cs: ClearContainers()");
        // The inner lists are cleared before the outer lists. After this, mList holds no lanes, so
        // calls that index mList[i] need DataExtract to run again first.
        for (int i = 0; i < LaneNum; i++) 
        {
            if (mList != null &&  mList[i].Count > 0) 
                mList [i].Clear ();
            if (mList_Reserve != null && mList_Reserve[i].Count > 0) 
                mList_Reserve [i].Clear ();
            if (g_melodyNotes != null && g_melodyNotes[i].Count > 0) 
                g_melodyNotes [i].Clear ();
            
        }
        if (mList != null)
            mList.Clear ();
        if (mList_Reserve != null)
            mList_Reserve.Clear ();
        if (g_melodyNotes != null)
            g_melodyNotes.Clear ();
        if (mObjectPool != null) 
            mObjectPool.Clear ();
    }

    /// <summary>
    /// Replaces all four containers with new empty ones, but only g_melodyNotes gets its LaneNum
    /// inner lists here. mList and mList_Reserve get theirs later in DataExtract.
    /// </summary>
    private static void InitContainers () 
    {
        mList = new List<List<Note>> (LaneNum);
        mList_Reserve = new List<List<Note>> (LaneNum);
        g_melodyNotes = new List<List<GameData>> (LaneNum);

        mObjectPool = new List<UISprite> (POOLSIZE);

        for (int i = 0; i < LaneNum; ++i) 
        {
            g_melodyNotes.Add (new List<GameData> (MAX_CAPACITY));
        }
    }

    /// <summary>
    /// Gameplay updates should run only in the game scene, after the start and while not paused or
    /// in a transition.
    /// </summary>
    public static bool CanRunUpdate () 
    {
        return g_CurrScene == Schemata.SCENE.e_GAME && g_gameStart && !g_gamePause && !g_inTransition;
    }

    /// <summary>
    /// Logs every stored note's timing and lane, then an error-level marker so the dump stands out
    /// in the console.
    /// </summary>
    private static void DebugList () 
    {
        for (int i = 0; i < LaneNum; i++) 
        {
            for (int j = 0, size = mList [i].Count; j < size; j++) 
            {
                string str = "mList[" + i + "][" + j + "].. ";
                str += "StartTime: " + mList [i][j].mStartTime 
                    + "\nEndTime: " + mList [i][j].mEndTime 
                    + "\nLane: " + mList [i][j].mAT 
                    + "\nSpawnTime: " + mList [i][j].mSpawnTime + "\n";
                Debug.Log (str);
            }
        }
        Debug.LogError ("End of Debug");
    }

    /// <summary>
    /// Logs the end and spawn times of every live note, followed by the same error-level marker.
    /// </summary>
    public static void DebugMelody () 
    {
        for (int i = 0; i < LaneNum; i++) 
        {
            for (int j = 0, size = g_melodyNotes [i].Count; j < size; j++) 
            {
                string str = "g_melodyNotes[" + i + "][" + j + "].. ";
                str += "\nEndTime: " + g_melodyNotes [i][j].endTime 
                    + "\nSpawnTime: " + g_melodyNotes [i][j].spawnTime + "\n";
                Debug.Log (str);
            }
        }
        Debug.LogError ("End of Debug");
    }

    public static void DebugTime () 
    {
        Debug.Log ("CurrTime: " + g_currAudioTime.ToString ("F5"));
    }

    public static void BreakPoint () 
    {
        Debug.LogError ("breakpoint");
    }

    public static GameObject g_keyPressObject = null;    // the gameobject attached to where scraper is moving


    public static float g_lineRendererThickness = 0.06f;

    public static float[] g_spectrumSamples = new float[128];
    public static float g_averageSpectrumVal = 0.0f;

    public static float[] g_waveDataSamples = new float[128];

    public static double g_delayBeforeSong = 2.0;

    /// <summary>
    /// Per-lane flags, one entry for each of the LaneNum lanes.
    /// </summary>
    public static bool[] g_input = new bool[LaneNum]; 
    public static bool[] g_intersection = new bool[LaneNum];
    public static bool[] g_activeLanes  = new bool [LaneNum]; 

    /// <summary>
    /// Health starts full at 1.0, and RestartStats puts it back there.
    /// </summary>
    public static float g_health = 1.0f;
    public static float g_PENALTY_PER_SEC   = 0.6f;
    public static float g_PENALTY_PER_MISS  = 0.10f;
    public static float g_GAIN_PER_HIT      = 0.1f;
    public static float g_GAIN_PER_SEC      = 0.04f;

    /// <summary>
    /// RestartStats replaces this array and sets the penalty timer back to 0.
    /// </summary>
    public static float[] g_overpressTime = new float[LaneNum];
    public static float g_penaltyTime   = 0.0f;

    public static int g_comboStreak     = 0;
    public static int g_maxComboStreak  = 0;
    public static int g_bonusAccum      = 0;
    public static int g_bonusCounter    = 0;
    public static int g_BONUS_REQUIREMENT   = 50;

    public static int g_hits            = 0;
    public static int g_misses          = 0;
    public static int g_streak          = 0;

    
    public static Color g_colorFromInput = new Color ();

    public static bool g_isAutoPedalOn = false;

    /// <summary>
    /// This is the size of the sprite pool and of mPoolUsed. MAX_CAPACITY is the starting capacity
    /// of each live-note lane.
    /// </summary>
    const int POOLSIZE = 64;
    const int MAX_CAPACITY = 128;
    
    private static List<UISprite> mObjectPool = null;
    /// <summary>
    /// State of each pool slot, using the same index as mObjectPool.
    /// </summary>
    private static eObject[] mPoolUsed = new eObject[POOLSIZE];


    private static List<List<Note>>         mList = null;
    private static List<List<Note>>         mList_Reserve = null;
    /**
When the game starts the notes will be loaded into and stored in this list,
then the notes will be removed from this list and put into the list above.
     */

    ////////////// level data to init at start
    private static float mAudioDuration;
    private static float mTotalRev;      // total # of revolution
    private static float mBarDuration;
    private static float mBarDurationNorm;
    private static string mSongTitle;
    private static UInt32 mBarsPerRev;    // number of bars per revolution wraps around
    private static float mVisualDistNormTime;// interval [0.2, 1.0] where 0.2 difficult and 1.0 easy

    /// <summary>
    /// Slot most recently handed out by GetObject. The next search starts just after it.
    /// </summary>
    private static int getObjectIter = 0;
}
