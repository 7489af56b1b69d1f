/*
 * Runs the game round through shared state in GlobalData. Start hides the in-game objects.
 * StartGame loads the level when needed, brings in the disco ball and effects, and schedules the
 * song. Each Update then does several things: it eases g_currAudioTime toward the real playback
 * fraction, declares a win near the end of the song, handles the restart, end and pause flags, and
 * finally moves the current scene to the next one. Other components read g_currAudioTime to place
 * notes and score hits, so it must only advance while the song plays.
 */
using UnityEngine;
using System.Collections;

public class bNoteManager : MonoBehaviour
{
    /// <summary>
    /// masterObj must hold exactly 2 sprites, and endPoint, spawnPoint, noteColors and panel must
    /// each have LaneNum entries, or BeginLevel returns before GlobalData.Init.
    /// </summary>
    public UISprite[] masterObj; // start (silent) and end (highlight)
    public UISprite[] endPoint; // object to travel towards
    public UISprite[] spawnPoint; // object to spawn from
    public Color[] noteColors; // actual color of the note
    public UIPanel[] panel;
    /// <summary>
    /// Set on a win so a later restart or game end stops the second fireworks sound.
    /// </summary>
    private bool fireworktrigger = false;
    public GameObject GameOnlyObjects;
    public GameObject InGameParticle;
    public AudioSource cheeringEndJingle;
    public AudioSource fireworksSoundFX;
    public AudioSource fireworksSoundFX2;
    public ParticleSystem bgFireworks;
    public bTestParticles particlesleft;
    public bTestParticles particlesright;
    public UILabel labelTitle;
    public GameObject DiscoBall;
    public GameObject DiscoBallArtifact;
    public GameObject location;
    public GameObject countdownObj;
    public ParticleSystem rain2;
    public ParticleSystem bgSparkles;
    public AudioSource mAudio;
    public bSequence sequenceComponent;

    /// <summary>
    /// Order matters: note data is extracted first, then audio is loaded into GlobalData, and Init
    /// runs only if every array size check passes; a failed check returns silently.
    /// </summary>
    private void BeginLevel()
    {
        // data loading
        GlobalData.DataExtract(); // load notes into buckets

        // music init
        if (!mAudio)
            return;

        // note bucket initialization
        GlobalData.LoadAudio(ref mAudio);

        if (masterObj.Length != 2)
            return;
        if (endPoint.Length != GlobalData.LaneNum)
            return;
        if (spawnPoint.Length != GlobalData.LaneNum)
            return;
        if (noteColors.Length != GlobalData.LaneNum)
            return;
        if (panel.Length != GlobalData.LaneNum)
            return;

        GlobalData.Init(ref panel, ref masterObj, ref spawnPoint, ref endPoint, ref noteColors);
    }

    public void StartGame()
    {
        rain2.gameObject.SetActive(true);
        rain2.Play();

        bgSparkles.Play();

        // Level data is loaded only for a fresh game or after a game end; the restart path in
        // Update refreshes the level instead.
        if (!GlobalData.g_gameRestart || GlobalData.g_gameEnd)
        {
            BeginLevel();
            sequenceComponent.InitSequence();
        }

        // activate disco ball
        Vector3 targetPos = location.transform.position;

        Hashtable param = new Hashtable();

        param.Add("position", targetPos);
        param.Add("time", 1.5f);
        // iTween calls this method by name on this object when the move ends, so the string must
        // match the method name exactly.
        param.Add("oncomplete", "AcitvateParticles");
        param.Add("oncompletetarget", this.gameObject);

        iTween.MoveTo(DiscoBall.gameObject, param);

        // activate disco effect
        DiscoBallArtifact.transform.position = new Vector3(0f, 1.1f, 0.57f);

        var bDiscos = DiscoBallArtifact.GetComponentsInChildren<bDiscoSpectrumFadeIn>(true);

        foreach (var disco in bDiscos)
        {
            disco.enabled = true;
            disco.initialDelay = 1.0f;
            disco.fadeInSpeed = 0.5f;
            disco.initialAlpha = 0;
            disco.targetFinalAlpha = 0.5f;
            disco.MyInit();
        }

        GlobalData.g_gameStart = true;

        // Removing any iTween left on this object keeps an old tween, such as the volume fade
        // started on restart, from changing the settings made below.
        if (this.GetComponent<iTween>() != null)
            GameObject.DestroyImmediate(this.GetComponent<iTween>());

        mAudio.Stop();
        mAudio.volume = 1;
        mAudio.mute = GlobalData.g_audioIsMute > 0 ? true : false;
        mAudio.pitch = 1.0f;
        // The song starts on the DSP clock g_delayBeforeSong seconds from now, and is muted when
        // g_audioIsMute is above zero.
        mAudio.PlayScheduled(AudioSettings.dspTime + GlobalData.g_delayBeforeSong);

        // labe title activate
        labelTitle.alpha = 0;
        labelTitle.GetComponent<TweenAlpha>().ResetToBeginning();
        labelTitle.GetComponent<TweenAlpha>().PlayForward();

        fireworktrigger = false;
    }

    private void AcitvateParticles()
    {
        InGameParticle.particleSystem.enableEmission = true;
        GameOnlyObjects.SetActive(true);
    }

    void Start()
    {
        Application.targetFrameRate = 60;

        // audio
        mAudio = this.GetComponent<AudioSource>();

        // turn off particles
        InGameParticle.particleSystem.enableEmission = false;
        GameOnlyObjects.SetActive(false);
    }

    void Update()
    {
        // Entering the game scene outside a transition marks the game as started.
        if (GlobalData.g_CurrScene == Schemata.SCENE.e_GAME && !GlobalData.g_inTransition && !GlobalData.g_gameStart)
        {
            GlobalData.g_gameStart = true;
            GlobalData.g_inTransition = false;
        }
        else if (GlobalData.g_gameStart)
        {
            if (GlobalData.g_gamePause)
            {
                HandlePauseGame();
            }
            else
            {
                if (!GlobalData.g_inTransition && mAudio.isPlaying)
                {
                    // g_actualAudioTime is playback time as a fraction of the song's duration.
                    GlobalData.g_actualAudioTime = mAudio.time / GlobalData.GetAudioDuration();
                    float diff = GlobalData.g_actualAudioTime - GlobalData.g_currAudioTime;
                    // g_currAudioTime closes the gap by 6.1 times smoothDeltaTime times gap^0.8,
                    // then is clamped so it never passes the real value. For example, a gap of
                    // 0.01 at 1/60 s closes by about 0.0026.
                    float t = 6.1f * Time.smoothDeltaTime;
                    float n = Mathf.Pow(diff, 0.8f);
                    GlobalData.g_currAudioTime += t * n;
                    if (GlobalData.g_currAudioTime > GlobalData.g_actualAudioTime)
                        GlobalData.g_currAudioTime = GlobalData.g_actualAudioTime;
                    // At 0.996 of the song the round is won; this same threshold stops health
                    // penalties in the hit and miss handlers.
                    if (GlobalData.g_currAudioTime >= 0.996f)
                    {
                        GlobalData.g_health = 1;
                        // The jingle is brought to volume 1 and pitch 1 almost at once, then plays
                        // 0.8 s later.
                        iTween.AudioTo(cheeringEndJingle.gameObject, 1, 1, 0.01f);
                        cheeringEndJingle.PlayDelayed(0.8f);

                        fireworksSoundFX.Play();
                        fireworksSoundFX2.Play();

                        particlesleft.ActivateParticles = true;
                        particlesright.ActivateParticles = true;

                        bgFireworks.Play();

                        GlobalData.g_NextScene = Schemata.SCENE.e_WINLOSE;
                        // Clearing g_gameStart stops this branch from running again after the win.
                        GlobalData.g_gameStart = false;
                        GlobalData.g_gameWin = true;
                        fireworktrigger = true;
                    }
                }
            }
        }

        // A restart resets every per-run stat, including a fresh zeroed overpress array sized
        // LaneNum, then replays the intro effects and reschedules the song.
        if (GlobalData.g_gameRestart)
        {
            GlobalData.g_bonusAccum = 0;
            GlobalData.g_bonusCounter = 0;
            GlobalData.g_overpressTime = new float[GlobalData.LaneNum];
            GlobalData.g_penaltyTime = 0;
            GlobalData.g_health = 1f;
            GlobalData.g_comboStreak = 0;
            GlobalData.g_maxComboStreak = 0;
            GlobalData.g_hits = 0;
            GlobalData.g_misses = 0;
            GlobalData.g_streak = 0;
            GlobalData.g_actualAudioTime = 0;
            GlobalData.g_currAudioTime = 0;

            mAudio.Stop();

            // activate disco ball
            Vector3 targetPos = location.transform.position;

            Hashtable param = new Hashtable();

            param.Add("position", targetPos);
            param.Add("time", 1.5f);
            param.Add("oncomplete", "AcitvateParticles");
            param.Add("oncompletetarget", this.gameObject);

            iTween.MoveTo(DiscoBall.gameObject, param);

            var bDiscos = DiscoBallArtifact.GetComponentsInChildren<bDiscoSpectrumFadeIn>(true);

            foreach (var disco in bDiscos)
            {
                disco.enabled = true;
                disco.initialDelay = 1.0f;
                disco.fadeInSpeed = 0.5f;
                disco.initialAlpha = 0;
                disco.targetFinalAlpha = 0.5f;
                disco.MyInit();
            }

            bgSparkles.Play();

            // label title activate
            labelTitle.alpha = 0f;
            labelTitle.GetComponent<TweenAlpha>().ResetToBeginning();
            labelTitle.GetComponent<TweenAlpha>().PlayForward();

            // levle refresh
            GlobalData.RefreshLevel();

            sequenceComponent.ResetSequence();

            mAudio.PlayScheduled(AudioSettings.dspTime + GlobalData.g_delayBeforeSong);
            // Fades this object's audio to volume 1 and pitch 1 over 4 seconds.
            iTween.AudioTo(this.gameObject, 1, 1, 4);

            iTween.ScaleTo(countdownObj, Vector3.one, 0.5f);
            countdownObj.GetComponent<bCountdown>().BeginCountDown();

            if (fireworktrigger)
            {
                fireworksSoundFX2.Stop();
                fireworktrigger = false;
            }
        }
        else if (GlobalData.g_gameEnd)
        {
            OutOfGame();
        }

        // Pause is flagged only when both the current and the next scene are the pause scene.
        if (GlobalData.g_CurrScene == Schemata.SCENE.e_PAUSE
            && GlobalData.g_NextScene == Schemata.SCENE.e_PAUSE)
        {
            GlobalData.g_gamePause = true;
        }

        // g_PrevScene differs from g_CurrScene only during the frame after a scene change.
        GlobalData.g_PrevScene = GlobalData.g_CurrScene;
        if (GlobalData.g_CurrScene != GlobalData.g_NextScene)
            GlobalData.g_CurrScene = GlobalData.g_NextScene;
    }

    /// <summary>
    /// Stops the song and particles, clears GlobalData and the sequence, and hides the in-game
    /// objects.
    /// </summary>
    private void OutOfGame()
    {
        mAudio.Stop();
        // turn off particles
        InGameParticle.particleSystem.enableEmission = false;

        // clear everything
        GlobalData.ClearAllData();

        // reset sequence data. clear stuffs
        sequenceComponent.ClearSequence();

        GameOnlyObjects.SetActive(false);
        if (fireworktrigger)
        {
            fireworksSoundFX2.Stop();
            fireworktrigger = false;
        }
    }

    private void HandlePauseGame()
    {
        // Work happens only while the song is still playing, so after the first paused frame
        // pauses it, later frames do nothing here.
        if (mAudio.isPlaying)
        {
            mAudio.Pause();

            for (int i = 0; i < GlobalData.LaneNum; i++)
            {
                for (int j = 0, n = GlobalData.g_melodyNotes[i].Count; j < n; j++)
                {
                    var gameData = GlobalData.g_melodyNotes[i][j];
                    if (null == gameData.gameObj)
                        continue;

                    // Each note's color is saved before its alpha tween plays in reverse and its
                    // trail is made fully transparent; entries without a sprite are skipped.
                    gameData.initialColor = gameData.gameObj.color;

                    if (null != gameData.gameObj.GetComponent<TweenAlpha>())
                        gameData.gameObj.GetComponent<TweenAlpha>().PlayReverse();

                    LineRenderer lineRenderer = gameData.gameObj.GetComponent<LineRenderer>();
                    if (null != lineRenderer && lineRenderer.enabled)
                    {
                        lineRenderer.SetColors(new Color(0f, 0f, 0f, 0f), new Color(0f, 0f, 0f, 0f));
                    }
                }
            }
        }
    }

}
