// The `game` scene, play part: the note manager and its lanes (panels, spawn and end points, tips, miss and
// kill lines), the two master notes, feedback labels, countdown, title, disco ball and fireworks.
using UnityEngine;
using static Proto;

public partial class GameScene
{
    /// <summary>Lane colours (bNoteManager.noteColors).</summary>
    static readonly Color[] LaneColors =
    {
        new Color(1f, 0.2f, 0.2f, 1f), new Color(1f, 0.6f, 0.1f, 1f), new Color(1f, 1f, 0.2f, 1f), new Color(0.2f, 1f, 0.3f, 1f),
        new Color(0.2f, 0.8f, 1f, 1f), new Color(0.3f, 0.3f, 1f, 1f), new Color(0.8f, 0.3f, 1f, 1f),
    };

    // Lane geometry in UI pixels: notes travel from (i-3)*40, 300 to (i-3)*150, -150; the miss and kill
    // lines lie past the end point along the lane, at 1.15 and 1.35 of the way.
    static Vector3 SpawnAt(int i) { return new Vector3((i - 3) * 40f, 300f, 0f); }
    static Vector3 EndAt(int i) { return new Vector3((i - 3) * 150f, -150f, 0f); }
    static Vector3 Along(int i, float t) { return SpawnAt(i) + (EndAt(i) - SpawnAt(i)) * t; }

    UISprite[] tips = new UISprite[7];
    AudioSource cheering, fireworksFX, fireworksFX2;
    ParticleSystem bgFireworks, rain, bgSparkles;
    bTestParticles fireworksLeft, fireworksRight;
    UILabel titleLabel;
    GameObject discoBall, discoArtifact, discoLocation, countdown;

    void BuildPlay()
    {
        Transform r = root.transform;
        GameObject data = Make("LevelObjData", r, 0, 0);
        AudioSource song = data.AddComponent<AudioSource>();
        NoteManager = data.AddComponent<bNoteManager>();
        bSequence sequence = data.AddComponent<bSequence>();
        data.AddComponent<bNoteHandler>();

        // Lanes: one panel each (bSetPanelLayers puts them on layers Lane1..Lane7), holding the spawn point,
        // end point, tip, miss line and kill line of the lane; the notes are moved under them.
        GameObject lanes = Make("Lanes", ui, 0, 0);
        UIPanel[] panels = new UIPanel[7];
        UISprite[] spawns = new UISprite[7], ends = new UISprite[7];
        for (int i = 0; i < 7; i++)
        {
            Transform p = Make("Lane" + (i + 1), lanes.transform, 0, 0).transform;
            panels[i] = p.gameObject.AddComponent<UIPanel>();
            spawns[i] = Sprite("Spawn" + (i + 1), p, SpawnAt(i).x, SpawnAt(i).y, "spawn", 8);
            ends[i] = Sprite("End" + (i + 1), p, EndAt(i).x, EndAt(i).y, "end", 8);
        }
        lanes.AddComponent<bSetPanelLayers>().panels = panels;

        // The master notes (normal and beat) the pool is cloned from: a sprite with a trigger circle and a
        // stopped shrink tween; the beat one carries the line material swipes borrow.
        GameObject pool = Make("NotePool", ui, 0, 600);
        UISprite normal = MasterNote("NoteNormal", pool.transform, "note");
        UISprite beat = MasterNote("NoteBeat", pool.transform, "noteBeat");
        beat.gameObject.AddComponent<LineRenderer>().sharedMaterial = new Material(Shader.Find("Particles/Additive"));

        // Feedback labels shared by the lanes.
        bLabelFade hitLabel = FadingLabel("HitLabel", ui, 0, 60, "HIT");
        bLabelFade comboLabel = FadingLabel("ComboLabel", ui, 0, 100, "");
        bLabelFade bonusLabel = FadingLabel("BonusLabel", ui, 0, 140, "");
        bonusLabel.gameObject.AddComponent<ParticleSystem>().Stop();
        bLabelFade missLabel = FadingLabel("MissLabel", ui, 0, 20, "MISS");
        AudioSource[] bonusFX = { Sound("BonusFX1", r), Sound("BonusFX2", r) };
        GameObject particleContainer = Make("particle container", r, 0, 0);
        AllocatedParticles allocated = particleContainer.AddComponent<AllocatedParticles>();
        allocated.ArrayOfParticles = new GameObject[0];

        for (int i = 0; i < 7; i++)
        {
            Transform p = panels[i].transform;
            // Tip at the end point: scores the notes crossing it while its lane is held.
            UISprite tip = Sprite("Tip" + (i + 1), p, EndAt(i).x, EndAt(i).y, "tip", 32);
            tip.gameObject.AddComponent<CircleCollider2D>().radius = 16;
            bOnNoteTrigger t = tip.gameObject.AddComponent<bOnNoteTrigger>();
            t.whichIndex = i;
            t.bonusSoundFX = bonusFX;
            t.mainTrack = song;
            t.alloctedParticles = allocated;
            t.myExplosion = Particles("Explosion" + (i + 1), p, EndAt(i).x, EndAt(i).y);
            t.myFragments = Particles("Fragments" + (i + 1), p, EndAt(i).x, EndAt(i).y);
            t.myLabelAnimator = hitLabel;
            t.myLabelComboAnimator = comboLabel;
            t.myLabelBonusAnimator = bonusLabel;
            t.myLabelMissAnimator = missLabel;
            tips[i] = tip;

            Vector3 m = Along(i, 1.15f);
            GameObject miss = Make("MissLine" + (i + 1), p, m.x, m.y);
            miss.AddComponent<CircleCollider2D>().radius = 8;
            bOnFadeTrigger fade = miss.AddComponent<bOnFadeTrigger>();
            fade.myLabelMissAnimator = missLabel;
            fade.myEvent = new EventDelegate();

            Vector3 k = Along(i, 1.35f);
            GameObject kill = Make("KillLine" + (i + 1), p, k.x, k.y);
            kill.AddComponent<CircleCollider2D>().radius = 8;
            kill.AddComponent<bMissTrigger>().whichIndex = i;
        }

        // Title (scrolls in play), countdown with its three gems.
        titleLabel = Label("TitleLabel", ui, 0, 250, "");
        Fade(titleLabel.gameObject, 0, 1, 1);
        titleLabel.gameObject.AddComponent<bNGUILabelPrintTitle>();
        countdown = Make("Countdown", ui, 0, 0);
        countdown.transform.localScale = Vector3.zero;
        countdown.AddComponent<UILabel>();
        UISprite[] gems = new UISprite[3];
        for (int i = 0; i < 3; i++)
        {
            gems[i] = Sprite("Gem" + (i + 1), countdown.transform, (i - 1) * 60, -60, "gem", 48);
            gems[i].enabled = false;
            Fade(gems[i].gameObject, 0, 1, 0.3f);
        }
        countdown.AddComponent<bCountdown>().gemCounters = gems;

        // Disco ball (spun by mouse drags in the main menu), its artifact of fading beams, where it goes in play.
        discoBall = Rend("DiscoBall", r, 0, 3, "Diffuse").gameObject;
        Rigidbody ballBody = discoBall.AddComponent<Rigidbody>();
        ballBody.useGravity = false;
        ballBody.angularDrag = 2;
        discoBall.AddComponent<bDiscoBallSpinner>();
        discoArtifact = Make("DiscoArtifact", r, 0, 2.5f, 1);
        for (int i = 0; i < 3; i++)
        {
            Renderer beam = Rend("DiscoBeam" + (i + 1), discoArtifact.transform, (i - 1) * 0.5f, 0, "Particles/Additive");
            beam.sharedMaterial.SetColor("_TintColor", new Color(1, 1, 1, 0));
            beam.gameObject.AddComponent<bDiscoSpectrumFadeIn>();
        }
        Make("DiscoCube", discoArtifact.transform, 0, -0.3f).AddComponent<bDiscoCubeScript>();
        ParticleSystem sparkles = Particles("DiscoSparkles", discoArtifact.transform);
        sparkles.enableEmission = false;
        sparkles.gameObject.AddComponent<bDiscoBallSparklesEnabler>();
        discoLocation = Make("DiscoLocation", r, 0, 1.5f, 0.57f);

        // Sounds and particles of the end of a song.
        cheering = Sound("CheeringJingle", r);
        fireworksFX = Sound("FireworksFX", r);
        fireworksFX2 = Sound("FireworksFX2", r);
        bgFireworks = Particles("BgFireworks", r);
        fireworksLeft = Fireworks("FireworksLeft", -1.2f);
        fireworksRight = Fireworks("FireworksRight", 1.2f);
        rain = Particles("Rain", r);
        bgSparkles = Particles("BgSparkles", r);
        GameObject gameOnly = Make("GameOnly", r, 0, 0);
        ParticleSystem inGame = Particles("InGameParticle", r);

        NoteManager.masterObj = new UISprite[] { normal, beat };
        NoteManager.endPoint = ends;
        NoteManager.spawnPoint = spawns;
        NoteManager.noteColors = (Color[])LaneColors.Clone();
        NoteManager.panel = panels;
        NoteManager.GameOnlyObjects = gameOnly;
        NoteManager.InGameParticle = inGame.gameObject;
        NoteManager.cheeringEndJingle = cheering;
        NoteManager.fireworksSoundFX = fireworksFX;
        NoteManager.fireworksSoundFX2 = fireworksFX2;
        NoteManager.bgFireworks = bgFireworks;
        NoteManager.particlesleft = fireworksLeft;
        NoteManager.particlesright = fireworksRight;
        NoteManager.labelTitle = titleLabel;
        NoteManager.DiscoBall = discoBall;
        NoteManager.DiscoBallArtifact = discoArtifact;
        NoteManager.location = discoLocation;
        NoteManager.countdownObj = countdown;
        NoteManager.rain2 = rain;
        NoteManager.bgSparkles = bgSparkles;
        NoteManager.mAudio = song;
        NoteManager.sequenceComponent = sequence;
    }

    static UISprite MasterNote(string name, Transform parent, string spriteName)
    {
        UISprite s = Sprite(name, parent, 0, 0, spriteName, 48);
        s.gameObject.AddComponent<CircleCollider2D>().radius = 24;
        TweenScale shrink = Tween<TweenScale>(s.gameObject, 0.1612f);
        shrink.from = Vector3.one;
        shrink.to = Vector3.zero;
        s.gameObject.SetActive(false);
        return s;
    }

    bTestParticles Fireworks(string name, float x)
    {
        GameObject go = Make(name, root.transform, x, 0, 1);
        go.AddComponent<ParticleSystem>().Stop();
        Rigidbody body = go.AddComponent<Rigidbody>();
        body.useGravity = false;
        body.drag = 1;
        bTestParticles t = go.AddComponent<bTestParticles>();
        t.XLowRange = -x;
        t.YLowRange = 5;
        return t;
    }
}
