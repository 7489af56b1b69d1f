// Host scene `runner` (job 20): the four-key runner prototype. The runner's FSM loads the melody
// chart (fLoadMelodyResources -> LoadMelodyNoteEvents) and the test path (fLoadResources), then
// walks along the song (fWalkAlongSpline, polling Z X C V through InputHandler) while fSwiping
// asks for a swipe; bScoring removes the note objects the camera has passed.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;

public class RunnerScene : Scene
{
    /// <summary>Notes of Level_1/L1M1 as the scene lays them out: lane, start and duration (seconds).</summary>
    static readonly float[,] Notes = { { 1, 2.0f, 0.5f }, { 2, 3.0f, 0.5f }, { 3, 4.0f, 1.0f }, { 4, 5.5f, 0.5f }, { 1, 6.0f, 0.25f }, { 2, 7.0f, 0.5f } };

    /// <summary>World units per second of song: the 20 s song over the 320 units of the walk.</summary>
    const float UnitsPerSecond = 16f;

    GameObject runner;
    AudioSource bgm;

    public override void Build()
    {
        AudioClip song = (AudioClip)Resources.Load("Songs/Silence");
        bgm = Proto.Make("BGM", null, 0, 0).AddComponent<AudioSource>();
        bgm.clip = song;
        AudioSource melody = Proto.Make("Melody", null, 0, 0).AddComponent<AudioSource>();
        melody.clip = song;

        // The camera rides behind the runner; the walk goes towards +z (a negative
        // _realTotalDistance), the way bScoring counts a note as passed.
        runner = Proto.Make("Runner", null, 0, 0);
        GameObject cam = Proto.Make("Main Camera", runner.transform, 0, 2, -6);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();

        // The note objects of the four lanes, in GlobalData's per-lane lists, front note first.
        GlobalData.g_melodyNotes = new List<List<GlobalData.GameData>>();
        for (int lane = 0; lane < GlobalData.LaneNum; lane++)
            GlobalData.g_melodyNotes.Add(new List<GlobalData.GameData>());
        for (int n = 0; n < Notes.GetLength(0); n++)
        {
            int lane = (int)Notes[n, 0] - 1;
            float start = Notes[n, 1], duration = Notes[n, 2];
            GameObject note = Proto.Make("Note" + (n + 1), null, lane - 1.5f, 0, (start + duration / 2) * UnitsPerSecond);
            BoxCollider box = note.AddComponent<BoxCollider>();
            box.size = new Vector3(0.8f, 0.2f, duration * UnitsPerSecond);
            GlobalData.GameData data = new GlobalData.GameData();
            data.gameObj = note.AddComponent<UISprite>();
            data.startTime = start;
            data.endTime = start + duration;
            GlobalData.g_melodyNotes[lane].Add(data);
        }
        Proto.Make("Scoring", null, 0, 0).AddComponent<bScoring>().indexes = new int[] { 0, 3 };

        Fsm = runner.AddComponent<PlayMakerFSM>();
        Fsm.Fsm.AddState("Load", new fLoadMelodyResources { _whichLevel = 1 });
        fWalkAlongSpline walk = new fWalkAlongSpline
        {
            gameObject = new FsmOwnerDefault(),
            _audioSourceBGM = bgm,
            _audioSourceMelody = melody,
            _realTotalDistance = -20f * UnitsPerSecond,
        };
        Fsm.Fsm.AddState("Walk",
            new fLoadResources { _whichLevel = 0 },
            walk,
            new fSwiping { eventClear = new FsmEvent("SWIPE_CLEAR"), eventNotClear = new FsmEvent("SWIPE_NOT_CLEAR") });
        Fsm.Fsm.AddState("Cleared");
        Fsm.Fsm.AddTransition("Load", "FINISHED", "Walk");
        Fsm.Fsm.AddTransition("Walk", "SWIPE_CLEAR", "Cleared");
    }

    public override void Dump(TextWriter w)
    {
        w.WriteLine("state " + Fsm.Fsm.ActiveStateName + ", song " + Proto.F(bgm.time) + " s" + (bgm.isPlaying ? " playing" : " stopped")
            + ", runner z " + Proto.F(runner.transform.position.z) + ", score " + fWalkAlongSpline.GetScore());
        string keys = "";
        string[] names = { "Z", "X", "C", "V" };
        for (int i = 0; i < 4; i++)
            keys += " " + names[i] + (InputHandler.testRotation(i) ? " down" : " up");
        w.WriteLine("keys:" + keys + ", swipe down " + InputHandler.isSwipeDown());

        // The melody chart per lane, and which of its notes is sounding now (a point of lane and
        // song time inside a note's box of lane and start..end).
        ArrayList[] lanes = Lanes();
        string loaded = "";
        string now = "";
        for (int i = 0; i < lanes.Length; i++)
        {
            loaded += " " + (i + 1) + ":" + (lanes[i] == null ? "-" : lanes[i].Count.ToString());
            if (lanes[i] == null)
                continue;
            foreach (MelodyNoteLean note in lanes[i])
            {
                AABB2 box = new AABB2 { minPt = new Vector2(i - 0.5f, note.start), maxPt = new Vector2(i + 0.5f, note.end) };
                if (Shapes2D.PointVsAABBIntersection(new Vector2(i, bgm.time), box))
                    now += " lane " + (i + 1) + " " + Proto.F(note.start) + "-" + Proto.F(note.end);
            }
        }
        w.WriteLine("melody notes per lane:" + loaded);
        w.WriteLine("sounding now:" + (now.Length == 0 ? " none" : now));

        string left = "";
        for (int i = 0; i < 4; i++)
        {
            left += " " + (i + 1) + ":";
            foreach (GlobalData.GameData data in GlobalData.g_melodyNotes[i])
                left += " " + Proto.Name(data.gameObj == null ? null : data.gameObj.gameObject);
        }
        w.WriteLine("note objects ahead:" + left);
    }

    static ArrayList[] Lanes()
    {
        return new ArrayList[]
        {
            LoadMelodyNoteEvents.g_MelodyNotesLeanArray1, LoadMelodyNoteEvents.g_MelodyNotesLeanArray2,
            LoadMelodyNoteEvents.g_MelodyNotesLeanArray3, LoadMelodyNoteEvents.g_MelodyNotesLeanArray4,
            LoadMelodyNoteEvents.g_MelodyNotesLeanArray5, LoadMelodyNoteEvents.g_MelodyNotesLeanArray6,
            LoadMelodyNoteEvents.g_MelodyNotesLeanArray7, LoadMelodyNoteEvents.g_MelodyNotesLeanArray8,
        };
    }
}
