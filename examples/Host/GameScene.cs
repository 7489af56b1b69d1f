// The `game` scene: builds in code what the rhythm game's Unity scene held (splash, menus, level selection,
// lanes and notes, results, pause, effects and settings) and dumps the game's state.
using System.Globalization;
using System.IO;
using UnityEngine;
using static Proto;

public partial class GameScene : Scene
{
    /// <summary>The key of each lane's button (UIButtonKey), lane 1 to 7.</summary>
    public static readonly KeyCode[] LaneKeys = { KeyCode.Z, KeyCode.X, KeyCode.C, KeyCode.V, KeyCode.B, KeyCode.N, KeyCode.M };

    /// <summary>The key bound (UIButtonKey) to the auto pedal toggle, and the lane that toggle takes over.</summary>
    public const KeyCode AutoPedalKey = KeyCode.P;
    public const int PedalLane = 3;

    /// <summary>The charts, in the order the covers go round (bLevelSelectionController.levelName).</summary>
    public static readonly string[] Levels = { "BarcarolleMeta", "InTheHallOfTheMountainKingMeta", "MechtropolyMeta",
        "TowerTrebleMeta", "Level2Meta", "ReverieMeta", "AndroidsDaydreamMeta", "EclipseMeta" };

    /// <summary>UIRoot's scale: the UI is laid out in pixels of a 720 pixel high screen, 2 world units high.</summary>
    const float UiScale = 2f / 720f;

    public bNoteManager NoteManager;
    public bMenuButtons Menu;
    public bLevelSelectionController LevelSelection;
    public bShowHealth Health;

    GameObject root;
    Transform ui;
    UISlider volume;
    Renderer healthGlow, curtain;
    UISprite beamBase;
    Transform ring;
    SpriteRenderer laneGlow;
    AudioClip silence;

    public override void Build()
    {
        // The labels print numbers with a dot, whatever this machine's culture.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // A fresh start of the game: its statics hold their first values again.
        ResetStatics(typeof(GlobalData), typeof(bLorenzAttractor));

        silence = (AudioClip)Resources.Load("Songs/Silence");

        // Everything is built under one inactive root, then woken at once (Awake sees the wiring).
        root = new GameObject("Game");
        root.SetActive(false);
        GameObject cam = Make("Main Camera", root.transform, 0, 1, -10);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        GameObject uiCam = Make("UI Camera", root.transform, 0, 0, -10);
        Camera c = uiCam.AddComponent<Camera>();
        c.orthographic = true;
        c.orthographicSize = 1;
        uiCam.AddComponent<UICamera>();
        GameObject uiRoot = Make("UI Root", root.transform, 0, 0);
        uiRoot.transform.localScale = new Vector3(UiScale, UiScale, UiScale);
        ui = uiRoot.transform;

        BuildPlay();
        BuildMenus();
        BuildEffects();
        BuildSettings();
        root.SetActive(true);
    }

    // ---- building helpers ----

    static UISprite Sprite(string name, Transform parent, float x, float y, string spriteName, int width = 64)
    {
        UISprite s = Make(name, parent, x, y).AddComponent<UISprite>();
        s.spriteName = spriteName;
        s.width = width;
        return s;
    }

    static UILabel Label(string name, Transform parent, float x, float y, string text)
    {
        UILabel l = Make(name, parent, x, y).AddComponent<UILabel>();
        l.text = text;
        return l;
    }

    /// <summary>A label that fades (bLabelFade) and is punched or shaken by the game.</summary>
    static bLabelFade FadingLabel(string name, Transform parent, float x, float y, string text)
    {
        UILabel l = Label(name, parent, x, y, text);
        l.alpha = 0;
        return l.gameObject.AddComponent<bLabelFade>();
    }

    /// <summary>A stopped tween on the object, as a scene holds one until the game plays it.</summary>
    static T Tween<T>(GameObject go, float duration) where T : UITweener
    {
        T t = go.AddComponent<T>();
        t.duration = duration;
        t.enabled = false;
        return t;
    }

    static TweenAlpha Fade(GameObject go, float from, float to, float duration)
    {
        TweenAlpha t = Tween<TweenAlpha>(go, duration);
        t.from = from;
        t.to = to;
        return t;
    }

    AudioSource Sound(string name, Transform parent, bool loop = false)
    {
        AudioSource a = Make(name, parent, 0, 0).AddComponent<AudioSource>();
        a.clip = silence;
        a.loop = loop;
        return a;
    }

    static ParticleSystem Particles(string name, Transform parent, float x = 0, float y = 0)
    {
        ParticleSystem p = Make(name, parent, x, y).AddComponent<ParticleSystem>();
        p.Stop();
        return p;
    }

    static Renderer Rend(string name, Transform parent, float x, float y, string shader)
    {
        Renderer r = Make(name, parent, x, y).AddComponent<Renderer>();
        r.sharedMaterial = new Material(Shader.Find(shader));
        return r;
    }

    // ---- dump ----

    public override void Dump(TextWriter w)
    {
        w.WriteLine("scene " + GlobalData.g_CurrScene + " -> " + GlobalData.g_NextScene
            + "  start " + GlobalData.g_gameStart + "  pause " + GlobalData.g_gamePause
            + "  transition " + GlobalData.g_inTransition + "  win " + GlobalData.g_gameWin);
        w.WriteLine("song " + (GlobalData.g_Filename ?? "-") + "  audio " + F(NoteManager.mAudio.time) + " s"
            + (NoteManager.mAudio.isPlaying ? " playing" : " stopped") + "  progress " + F(GlobalData.g_currAudioTime)
            + "  pitch " + F(NoteManager.mAudio.pitch) + "  preview " + Preview());
        w.WriteLine("hits " + GlobalData.g_hits + "  misses " + GlobalData.g_misses + "  combo " + GlobalData.g_comboStreak
            + "  max combo " + GlobalData.g_maxComboStreak + "  streak " + GlobalData.g_streak
            + "  bonus " + GlobalData.g_bonusCounter + "  health " + F(GlobalData.g_health)
            + "  penalty " + F(GlobalData.g_penaltyTime) + " s");
        w.WriteLine("notes on screen " + NotesOnScreen() + "  best stars " + PlayerPrefs.GetInt(GlobalData.g_Filename ?? "", 0)
            + "  mute " + GlobalData.g_audioIsMute + "  auto pedal " + GlobalData.g_isAutoPedalOn
            + "  volume " + F(volume.value) + "  gyro " + Input.gyro.enabled);
        w.WriteLine("effects: input colour " + C(GlobalData.g_colorFromInput) + "  health tint "
            + C(healthGlow.material.GetColor("_TintColor")) + "  beam base alpha " + F(beamBase.alpha)
            + "  curtain slice " + F(curtain.material.GetFloat("_SliceAmount")) + "  ring " + F(ring.localEulerAngles.z)
            + "  lane glow " + F(laneGlow.color.a) + "  spectrum " + F(GlobalData.g_averageSpectrumVal));
        w.Write("buttons");
        foreach (UISprite icon in Menu.icon)
            w.Write(" " + (icon.enabled && icon.gameObject.activeInHierarchy ? icon.spriteName : "-"));
        w.WriteLine();
        // The labels one can see: active, enabled, not faded out or scaled to nothing, with some text.
        foreach (GameObject go in Engine.AllObjects)
        {
            UILabel l = go.GetComponent<UILabel>();
            if (l != null && l.enabled && go.activeInHierarchy && l.alpha > 0 && go.transform.lossyScale.x != 0
                && l.text.Length > 0)
                w.WriteLine("  " + go.name + ": " + l.text.Replace("\n", "|"));
        }
    }

    /// <summary>The song preview heard (playing, not faded out), or "-".</summary>
    string Preview()
    {
        foreach (AudioSource a in LevelSelection.previews)
            if (a.isPlaying && a.volume > 0.5f)
                return a.name;
        return "-";
    }

    static int NotesOnScreen()
    {
        int n = 0;
        if (GlobalData.g_melodyNotes != null)
            foreach (var lane in GlobalData.g_melodyNotes)
                n += lane.Count;
        return n;
    }
}
