// The `game` scene, effects and settings: the visualisers fed by the song's spectrum and wave data, the
// colours that follow the lanes' input and the health, curtains and fades, fireworks; and the settings
// panel run by an FSM (fNGUISetValueFromSettings, fSaveSettings) with the behaviours that follow it.
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;
using static Proto;

public partial class GameScene
{
    /// <summary>
    /// Must run after BuildPlay and BuildMenus, since it reads NoteManager.mAudio and
    /// NoteManager.GameOnlyObjects (set at the end of BuildPlay) and Menu.healthBar (set in
    /// BuildMenus); called earlier, these reads would find unset values or throw on a null
    /// NoteManager.
    /// </summary>
    void BuildEffects()
    {
        Transform r = root.transform;
        // Every audio-driven component below is handed this one AudioSource, so they all follow
        // the same song.
        AudioSource song = NoteManager.mAudio;
        // All effect objects in this method hang under this Effects object, apart from the UI
        // sprites, which go under ui, and the lane beams and beam base, which go under the
        // GameOnly object.
        GameObject fx = Make("Effects", r, 0, 0, 2);
        Transform e = fx.transform;

        // Spectrum and wave data of the song, and the Lorenz colour of the frame.
        GameObject spectrum = Make("Spectrum", e, 0, 0);
        spectrum.AddComponent<bSpectrumUpdate>().audioSource = song;
        spectrum.AddComponent<bLorenzAttractor>()._audioSource = song;

        // Visualisers.
        ring = Make("SpectrumRing", e, 0, 1).transform;
        // The eight Tick1..Tick8 children are created under the ring first, so the array handed to
        // bCircularSpectrum below is already complete.
        GameObject[] ticks = new GameObject[8];
        for (int i = 0; i < ticks.Length; i++)
            ticks[i] = Make("Tick" + (i + 1), ring, 0, 0);
        ring.gameObject.AddComponent<bCircularSpectrum>().spectrumTickMarks = ticks;
        ring.gameObject.AddComponent<bRootRotate>().denom = 4;
        GameObject lights = Make("FakeLights", e, 0, 0);
        GameObject lightPrefab = Make("FakeLight", lights.transform, 0, 0);
        lightPrefab.AddComponent<UISprite>().spriteName = "light";
        // The template is deactivated so it is not drawn itself; fakelightScript receives it
        // through prefab below.
        lightPrefab.SetActive(false);
        fakelightScript fake = Make("FakeLightMaker", lights.transform, 0, 0).AddComponent<fakelightScript>();
        fake.prefab = lightPrefab;
        fake.resolution = 16;
        for (int i = 0; i < 4; i++)
            Sprite("WaveBar" + (i + 1), ui, 300 + i * 30, -250, "bar", 16).gameObject.AddComponent<bVisualizerLinear>().index = i * 32;
        GameObject waveLine = Make("WaveLine", e, 0, -1);
        waveLine.AddComponent<LineRenderer>();
        bWaveDataLineVisualizer wave = waveLine.AddComponent<bWaveDataLineVisualizer>();
        wave._audioSource = song;
        // The wave line's two ends are separate empty objects at x = -2 and x = 2 under Effects;
        // moving them moves the line's span.
        wave._waveBegin = Make("WaveBegin", e, -2, -1).transform;
        wave._waveEnd = Make("WaveEnd", e, 2, -1).transform;
        Make("SpectrumScaler", e, -1, 0).AddComponent<bScaleBySpectrum>();
        Make("SpectrumSparkle", e, 1, 0).AddComponent<bSparkleFromSpectrum>();
        Rend("MusicShader", e, 0, 2, "Custom/Music").gameObject.AddComponent<bPassFloatToShader>();
        bOverSaturateColorThisFrame saturate = Rend("Saturated", e, -1, 2, "Particles/Additive").gameObject.AddComponent<bOverSaturateColorThisFrame>();
        saturate.baseColor = new Color(0.5f, 0.2f, 0.8f, 1);
        saturate.scale = 100;
        Rend("LorenzTint", e, 1, 2, "Particles/Additive").gameObject.AddComponent<bAssignLorenzColorThisFrame>();

        // Colours from the held lanes.
        bCombineLaserColors laser = Sprite("LaserColors", ui, 0, -280, "laser", 32).gameObject.AddComponent<bCombineLaserColors>();
        laser.scale = 0.5f;
        laser.baseColor = new Color(0.1f, 0.1f, 0.1f, 1);
        laser.color1 = LaneColors[0];
        laser.color2 = LaneColors[1];
        laser.color3 = LaneColors[2];
        laser.color4 = LaneColors[3];
        Rend("InputTint", e, 0, -2, "Particles/Additive").gameObject.AddComponent<bAssignAdditiveColorTintFromInput>();
        Sprite("InputSprite", ui, 40, -280, "laser", 32).gameObject.AddComponent<bAssignColorTintColorFromInput>();
        Sprite("InputSpriteColor", ui, 80, -280, "laser", 32).gameObject.AddComponent<bAssignUISpriteColorFromInput>();
        Label("InputOutline", ui, 0, -240, "INPUT").gameObject.AddComponent<bAssignUILabelOutlineColorFromInput>();
        GameObject boids = Make("Boids", e, 0, 3);
        for (int i = 0; i < 3; i++)
        {
            // Three boid renderers at x = -1, 0 and 1 under Boids, each deactivated right after
            // creation.
            Renderer boid = Rend("Boid" + (i + 1), boids.transform, i - 1, 0, "Particles/Additive");
            boid.gameObject.SetActive(false);
        }
        boids.AddComponent<bBoidSetColor>().colorTweenScale = 2;
        bTouchRippleController ripples = Make("Ripples", e, 0, 0).AddComponent<bTouchRippleController>();
        // The array is sized to exactly five, matching the loop that fills Ripple1..Ripple5; the
        // decorative ripple is kept separately.
        ripples.ripples = new GameObject[5];
        for (int i = 0; i < 5; i++)
            ripples.ripples[i] = Particles("Ripple" + (i + 1), e).gameObject;
        ripples.decorativeRipple = Particles("RippleDecor", e).gameObject;

        // Health and lanes.
        healthGlow = Rend("HealthGlow", e, 0, -3, "Particles/Additive");
        bSetAdditiveColorFromHealth glow = healthGlow.gameObject.AddComponent<bSetAdditiveColorFromHealth>();
        glow.minColor = Color.red;
        glow.maxColor = Color.green;
        Transform gameOnly = NoteManager.GameOnlyObjects.transform;
        // Seven lanes: beam x = (i - 3) * 0.4 gives -1.2 to 1.2, and each lane glow sits at
        // EndAt(i).x = (i - 3) * 150, -450 to 450, at y = -200.
        for (int i = 0; i < 7; i++)
        {
            Renderer beam = Rend("Beam" + (i + 1), gameOnly, (i - 3) * 0.4f, 0, "Particles/Additive");
            // Multiplying by (1, 1, 1, 0) keeps the lane's RGB and zeroes its alpha, so each beam
            // starts with a fully transparent tint; bBeamAlphaFromLane is given the lane index.
            beam.sharedMaterial.SetColor("_TintColor", LaneColors[i] * new Color(1, 1, 1, 0));
            beam.gameObject.AddComponent<bBeamAlphaFromLane>().laneIndex = i;
            GameObject glowing = Make("LaneGlow" + (i + 1), ui, EndAt(i).x, -200);
            SpriteRenderer sr = glowing.AddComponent<SpriteRenderer>();
            sr.color = LaneColors[i];
            glowing.AddComponent<bSpriteRendererFadeController>().globalInputIndex = i;
            // laneGlow keeps only lane 1's SpriteRenderer; the other six are reachable only
            // through their objects.
            if (i == 0)
                laneGlow = sr;
        }
        beamBase = Sprite("BeamBase", gameOnly, 0, 0, "beamBase", 200);
        beamBase.gameObject.AddComponent<bBeamBaseFadeIn>();

        // Curtains and fades.
        curtain = Rend("Curtain", e, 0, 0, "Custom/Dissolve");
        bCurtainSliceOut slices = curtain.gameObject.AddComponent<bCurtainSliceOut>();
        slices.audioSrc = song;
        slices.discoSparkles = Particles("CurtainSparkles", e);
        slices.discoSparklesFrontEnd = Particles("FrontEndSparkles", e);
        slices.rimColorBegin = new Color(0, 0, 1, 1);
        slices.rimColorEnd = new Color(1, 0, 1, 1);
        bSliceIn slice = Rend("SliceIn", e, 0, 0, "Custom/Dissolve").gameObject.AddComponent<bSliceIn>();
        // Menu.healthBar is assigned in BuildMenus, which is why that method has to run before
        // this one.
        slice.healthBar = Menu.healthBar;
        slice.audioSrc = song;
        Rend("ForceField", e, 0, -1, "Bumped Diffuse").gameObject.AddComponent<bDissolveEffect>();
        // The loading cover spans 1280 and carries a fade-out with fadeFactor 1.
        Sprite("LoadingCover", ui, 0, 0, "cover", 1280).gameObject.AddComponent<bUISpriteFadeOut>().fadeFactor = 1;
        // The firework is given a start interval of 0.5 and an end interval of 1, with its
        // particles switched on.
        bMassiveFireWork firework = Particles("MassiveFirework", e, 0, 2).gameObject.AddComponent<bMassiveFireWork>();
        firework.startinterval = 0.5f;
        firework.endinterval = 1;
        firework.ActivateParticles = true;
    }

    /// <summary>The volume slider and gyro toggle read and saved by the FSM, and what follows them.</summary>
    void BuildSettings()
    {
        GameObject panel = Make("Settings", ui, 400, 100);
        // volume is a field; the BoxCollider of 200 by 30 gives the slider an area that can be
        // hit, as the toggles' 30 by 30 boxes do below.
        volume = Make("VolumeSlider", panel.transform, 0, 0).AddComponent<UISlider>();
        volume.gameObject.AddComponent<BoxCollider>().size = new Vector3(200, 30, 1);
        UIToggle gyro = Make("GyroToggle", panel.transform, 0, -40).AddComponent<UIToggle>();
        gyro.gameObject.AddComponent<BoxCollider>().size = new Vector3(30, 30, 1);
        bOnGyroToggleValueChange onGyro = gyro.gameObject.AddComponent<bOnGyroToggleValueChange>();
        onGyro.gyroToggle = gyro;
        // The handler is named by string in the EventDelegate, so renaming OnGyroToggleValueChange
        // is not caught by the compiler and only breaks at run time.
        gyro.onChange.Add(new EventDelegate(onGyro, "OnGyroToggleValueChange"));
        bSetUILabelFromToggle gyroText = Label("GyroLabel", panel.transform, 100, -40, "").gameObject.AddComponent<bSetUILabelFromToggle>();
        gyroText.nguiToggle = gyro;
        // Label returns a UILabel, so the label object already carries one; this fetches it for
        // the component.
        gyroText.m_myUILabel = gyroText.GetComponent<UILabel>();
        gyroText.checkedString = "gyro on";
        gyroText.uncheckedString = "gyro off";
        UIToggle silent = Make("SilentToggle", panel.transform, 0, -80).AddComponent<UIToggle>();
        silent.gameObject.AddComponent<BoxCollider>().size = new Vector3(30, 30, 1);
        // The silent toggle takes its state from bSetToggleFromPlayerPrefs and is not part of the
        // FSM's load or save below.
        silent.gameObject.AddComponent<bSetToggleFromPlayerPrefs>();
        bSetUILabelFromToggle silentText = Label("SilentLabel", panel.transform, 100, -80, "").gameObject.AddComponent<bSetUILabelFromToggle>();
        silentText.nguiToggle = silent;
        silentText.m_myUILabel = silentText.GetComponent<UILabel>();
        // The strings are inverted on purpose: a checked silent toggle means the volume is off.
        silentText.checkedString = "volume off";
        silentText.uncheckedString = "volume on";

        GameObject rotator = Make("OrientationRoot", root.transform, 0, 0);
        // The 0.5 s rotation tween toward z = 180 is handed to bAutoRotateDevice, and a
        // UIPlayTween is also added on the same object.
        TweenRotation turn = Tween<TweenRotation>(rotator, 0.5f);
        turn.to = new Vector3(0, 0, 180);
        rotator.AddComponent<UIPlayTween>();
        rotator.AddComponent<bAutoRotateDevice>().tweenRotation = turn;

        // The settings FSM: load (first run writes the defaults), then keep the gyro flag; SAVE saves.
        // The volume is kept under the key the volume readers use.
        PlayMakerFSM fsm = panel.AddComponent<PlayMakerFSM>();
        // gyroEnabled is the FSM variable that the Idle state's action ties to the gyro toggle on
        // every frame.
        FsmBool gyroFlag = fsm.Fsm.AddVariable("gyroEnabled", new FsmBool());
        fNGUISetValueFromSettings load = new fNGUISetValueFromSettings();
        load.volumePlayerPrefsKey = "GlobalVolume";
        load.volumeSlider = volume;
        load.gyroToggle = gyro;
        fSetBoolToUICheckbox follow = new fSetBoolToUICheckbox();
        follow.boolVariable = gyroFlag;
        follow.nguiToggle = gyro;
        follow.everyFrame = true;
        fSaveSettings save = new fSaveSettings();
        // Load and save both use "GlobalVolume"; if the two keys differed, a saved volume would
        // not be read back.
        save.volumePlayerPrefsKey = "GlobalVolume";
        save.volumeSlider = volume;
        save.gyroToggle = gyro;
        fsm.Fsm.AddState("Load", load);
        fsm.Fsm.AddState("Idle", follow);
        fsm.Fsm.AddState("Save", save);
        // Load leads to Idle once on FINISHED; no transition returns to Load, so the stored
        // settings are applied once per run of the FSM, while SAVE can cycle through Save and back
        // to Idle any number of times.
        fsm.Fsm.AddTransition("Load", "FINISHED", "Idle");
        fsm.Fsm.AddTransition("Idle", "SAVE", "Save");
        fsm.Fsm.AddTransition("Save", "FINISHED", "Idle");
        Fsm = fsm;
    }
}
