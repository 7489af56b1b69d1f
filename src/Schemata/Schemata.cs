using UnityEngine;

namespace Schemata
{
    /// <summary>
    /// The screens of the game; GlobalData steps g_CurrScene towards g_NextScene.
    /// </summary>
    public enum SCENE
    {
        e_SPLASH,
        e_MAIN,
        e_LEVEL,
        e_GAME,
        e_PAUSE,
        e_WINLOSE,
        e_CREDITS,
        e_HOWTOPLAY
    }

    /// <summary>
    /// The seven lanes, in the chart's order (lane 1 is e_TRACK1).
    /// </summary>
    public enum AUDIO_TRACK
    {
        e_TRACK1,
        e_TRACK2,
        e_TRACK3,
        e_TRACK4,
        e_TRACK5,
        e_TRACK6,
        e_TRACK7
    }

    /// <summary>
    /// Note lengths as the editor numbers them (fnotecontainer.notetype): eighth to whole.
    /// </summary>
    public enum BRUSH
    {
        e_ONEEIGHTH,
        e_ONEQUARTER,
        e_ONEHALF,
        e_ONE
    }

    /// <summary>
    /// State of a slot in GlobalData's note sprite pool.
    /// </summary>
    public enum eObject
    {
        e_FREE,
        e_IN_USED
    }

    /// <summary>
    /// One note of a chart as GlobalData.DataExtract reads it; times are fractions of the song.
    /// </summary>
    public class Note
    {
        public float mStartTime;
        public float mEndTime;
        public float mSpawnTime;
        public AUDIO_TRACK mAT;
        public BRUSH mBrushType;
        public int mSwipeID;
        public bool isBeatNote;
    }
}

public struct AABB2
{
    public Vector2 minPt;
    public Vector2 maxPt;
}

public struct Circle
{
    public Vector2 center;
    public float radius;
}
