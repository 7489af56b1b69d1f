/*
 * Drives the host's `game` scene by loading it with Play.Load and feeding timed script lines
 * through Play.Script, then asserts on GlobalData statics, PlayerPrefs, and components and labels
 * looked up by name. Timestamps continue across calls on one scene, so each later Script call on
 * that scene uses later times than the one before. Each test instance points PlayerPrefs at its
 * own temporary file in the constructor and deletes it in Dispose, so saved mute, star and
 * settings values stay inside one test. Reloading the scene within a test keeps that file, which
 * is how the "next start" checks read back what was saved.
 */
using System;
using System.IO;
using System.Linq;
using Schemata;
using UnityEngine;
using Xunit;

/// <summary>
/// The rhythm game (jobs 1-10) through the host's `game` scene: keys Z X C V B N M are the lane buttons, P the auto
/// pedal. Each test keeps its own PlayerPrefs file.
/// </summary>
public class GameTests : IDisposable
{
    // Main menu -> level selection (play, button 4) -> the game (play again); the song starts at about 11.03 s.
    static readonly string[] ToLevels = { "5 key V down", "5.1 key V up" };
    /// <summary>
    /// Static field initializers run in textual order, so ToLevels must stay declared above this
    /// line or the Concat would see null. The V press at 9 s is the play button (icon 3) on level
    /// selection.
    /// </summary>
    static readonly string[] ToGame = ToLevels.Concat(new[] { "9 key V down", "9.1 key V up" }).ToArray();

    /// <summary>
    /// The "N" format gives 32 hex digits without hyphens, so parallel instances never share a
    /// file. The field is set before the constructor body runs.
    /// </summary>
    readonly string prefs = Path.Combine(Path.GetTempPath(), "gametests-" + Guid.NewGuid().ToString("N") + ".txt");

    public GameTests()
    {
        // Redirection must happen before Play.Load or any PlayerPrefs call: Job3 and Job10 seed
        // values here before loading the scene.
        PlayerPrefs.path = prefs;
    }

    public void Dispose()
    {
        // The path is cleared before the delete. File.Delete does not throw when the file was
        // never written.
        PlayerPrefs.path = null;
        File.Delete(prefs);
    }

    /// <summary>
    /// Appends a test's own steps after a navigation prefix. Since ToGame ends at 9.1 s, every
    /// appended line must be later than that.
    /// </summary>
    static string[] Lines(string[] before, params string[] more)
    {
        return before.Concat(more).ToArray();
    }

    /// <summary>
    /// Looks the object up again on every call rather than caching it, so each assertion reads the
    /// state left by the latest Script step.
    /// </summary>
    static T Find<T>(string name) where T : Component
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    /// <summary>
    /// One entry per menu icon, in the key order Z X C V B N M, with hidden icons shown as "-". For
    /// example, "credits - audioToMute play howToPlay - social" means Z is credits, C is mute, V is
    /// play and M is social, while X and N show nothing.
    /// </summary>
    static string Icons(GameScene scene)
    {
        return string.Join(" ", scene.Menu.icon.Select(i => i.enabled ? i.spriteName : "-"));
    }

    /// <summary>
    /// At 2 s the splash is still up and no button is active. By 4.5 s both splash objects are gone
    /// and the main menu is idle.
    /// </summary>
    [Fact]
    public void Job1_SplashFadesIntoMainMenuWithItsIcons()
    {
        GameScene scene = (GameScene)Play.Load("game");
        Play.Script(scene, "2 dump");
        Assert.Equal(SCENE.e_SPLASH, GlobalData.g_CurrScene);
        Assert.All(scene.Menu.buttons, b => Assert.False(b.gameObject.activeSelf));

        Play.Script(scene, "4.5 dump");
        Assert.Equal(SCENE.e_MAIN, GlobalData.g_CurrScene);
        Assert.Null(GameObject.Find("Splash1"));
        Assert.Null(GameObject.Find("Splash2"));
        Assert.Equal("credits - audioToMute play howToPlay - social", Icons(scene));
        Assert.All(scene.Menu.buttons, b => Assert.True(b.gameObject.activeSelf));
        Assert.False(GlobalData.g_inTransition);
    }

    [Fact]
    public void Job2_MainMenuCreditsMuteOnReleaseLinkAndLevelSelection()
    {
        GameScene scene = (GameScene)Play.Load("game");
        // Z is icon 0 (credits). The dump at 7.5 s waits for the transition to finish. On the
        // credits screen, icon 2 (C) is back.
        Play.Script(scene, "5 key Z down", "5.1 key Z up", "7.5 dump");
        Assert.Equal(SCENE.e_CREDITS, GlobalData.g_CurrScene);
        Assert.Equal("- - back - - - -", Icons(scene));
        Play.Script(scene, "8 key C down", "8.1 key C up", "10.5 dump");
        Assert.Equal(SCENE.e_MAIN, GlobalData.g_CurrScene);

        // Mute flips when C is released, not while it is held.
        Play.Script(scene, "11 key C down", "11.3 dump");
        // C has been held for 0.3 s here, and the state is still unmuted.
        Assert.Equal(0, GlobalData.g_audioIsMute);
        Play.Script(scene, "11.4 key C up", "11.5 dump");
        Assert.Equal(1, GlobalData.g_audioIsMute);
        // The mute state is written to the redirected prefs file under this key, which the reload
        // further down depends on.
        Assert.Equal(1, PlayerPrefs.GetInt("GemBand_IsMute"));
        Assert.True(scene.Menu.GetComponent<AudioSource>().mute);
        Assert.Equal("audioToUnmute", scene.Menu.icon[2].spriteName);

        // Logged captures console output, so the social button's OpenURL call shows up as text. V
        // at 12.5 s then uses the play icon to reach level selection.
        string printed = Play.Logged(() => Play.Script(scene, "12 key M down", "12.1 key M up", "12.5 key V down", "12.6 key V up", "15 dump"));
        Assert.Contains("Application.OpenURL(\"http://social.example/band.game\")", printed);
        Assert.Equal(SCENE.e_LEVEL, GlobalData.g_CurrScene);
        Assert.Equal("next - back play howToPlay - previous", Icons(scene));

        // The next start reads the saved mute state.
        scene = (GameScene)Play.Load("game");
        Play.Script(scene, "4.5 dump");
        Assert.Equal(1, GlobalData.g_audioIsMute);
        Assert.True(scene.Menu.GetComponent<AudioSource>().mute);
    }

    [Fact]
    public void Job3_LevelSelectionTurnsCoversShowsStarsAndPlaysWhatIsClicked()
    {
        // Without this flag, the first start resets saved star counts, as Job10 shows for
        // BarcarolleMeta. Setting it keeps the seeded 3 stars.
        PlayerPrefs.SetInt("isSavedBefore", 1);
        PlayerPrefs.SetInt("EclipseMeta", 3);
        GameScene scene = (GameScene)Play.Load("game");
        Transform covers = scene.LevelSelection.transform;
        // On level selection, Z is icon 0 (next). One press turns the cover ring to about 337.5
        // degrees and selects the Eclipse level.
        Play.Script(scene, Lines(ToLevels, "8 key Z down", "8.1 key Z up", "10 dump"));
        Assert.InRange(covers.eulerAngles.y, 337f, 338f);
        Assert.Equal("EclipseMeta", GlobalData.g_Filename);
        Assert.Equal(3, scene.LevelSelection.m_starsAwarded);
        Assert.True(scene.LevelSelection.previews[7].isPlaying);
        Assert.Equal(1f, scene.LevelSelection.previews[7].volume);
        // With 3 stars awarded, star index 2 is lit and index 3 is not; blue is the channel used
        // to tell them apart.
        Assert.True(scene.LevelSelection.stars[2].color.b < 0.1f);
        Assert.True(scene.LevelSelection.stars[3].color.b > 0.4f);

        // M is icon 6 (previous), which returns to the first cover.
        Play.Script(scene, "10.5 key M down", "10.6 key M up", "12 dump");
        // Adding 1 before the modulo copes with the angle wrapping around zero. For example, y =
        // 359.8 gives 0.8 and y = 0.2 gives 1.2, and both pass.
        Assert.InRange((covers.eulerAngles.y + 1) % 360, 0.5f, 1.5f);
        Assert.Equal("BarcarolleMeta", GlobalData.g_Filename);
        Assert.Equal(0, scene.LevelSelection.m_starsAwarded);

        // A click outside the select box chooses nothing; one inside starts the song under the highlight.
        Play.Script(scene, "12.5 mouse 0 down 100 100", "12.6 mouse 0 up 100 100", "13 dump");
        Assert.Equal(SCENE.e_LEVEL, GlobalData.g_NextScene);
        Play.Script(scene, "13.5 mouse 0 down 640 450", "13.6 mouse 0 up 640 450", "14 dump");
        Assert.Equal(SCENE.e_GAME, GlobalData.g_CurrScene);
        Assert.True(GlobalData.g_gameStart);
        Assert.Equal("Barcarolle (Remix)\nPyotr Tchaikovsky\nAlex Rowan", Find<UILabel>("TitleLabel").text);
        // The game uses the same clip as preview 0, the Barcarolle cover.
        Assert.Same(scene.LevelSelection.previews[0].clip, scene.NoteManager.mAudio.clip);
    }

    [Fact]
    public void Job4_ChartSpawnsNotesThatTravelTheirLanesWhileTheSongPlays()
    {
        GameScene scene = (GameScene)Play.Load("game");
        AudioSource song = scene.NoteManager.mAudio;
        // At 10.9 s the song has not started. The chart has already been counted at 8 notes, but
        // none has spawned yet.
        Play.Script(scene, Lines(ToGame, "10.9 dump"));
        Assert.Equal(8, GlobalData.g_TotalNotes);
        Assert.Equal(0f, song.time);
        Assert.Equal(0, GlobalData.g_melodyNotes.Sum(l => l.Count));

        Play.Script(scene, "13.5 dump");
        // 13.5 s minus the start at about 11.03 s gives roughly 2.47 s of song.
        Assert.InRange(song.time, 2.4f, 2.5f);
        // g_currAudioTime is the played fraction: times 100 it is the progress percentage, and
        // these bounds treat it as song.time divided by 20.
        Assert.InRange(GlobalData.g_currAudioTime * 20, 2.3f, 2.47f);
        GlobalData.GameData first = Assert.Single(GlobalData.g_melodyNotes[0]);
        Vector3 p = first.gameObj.transform.localPosition;
        // t is the note's travel fraction between its spawn time and its hit time.
        float t = (GlobalData.g_currAudioTime - first.spawnTime) / (first.startTime - first.spawnTime);
        // Lane 0 moves in a straight line from (-120, 300) to (-450, -150). For example, at t =
        // 0.5 the note sits at (-285, 75).
        Assert.Equal(-120 - 330 * t, p.x, 1);
        Assert.Equal(300 - 450 * t, p.y, 1);
        Assert.Equal(GlobalData.GetColor(0).g, first.gameObj.color.g, 3);

        // The lane 4 beat note takes the beat sprite; the swipe chain (lanes 2-4) spawns with lines between its notes.
        Play.Script(scene, "16 dump");
        // Index 3 is lane 4; beat notes get the beat sprite and no line.
        Assert.Equal("noteBeat", GlobalData.g_melodyNotes[3][0].gameObj.spriteName);
        Assert.Null(GlobalData.g_melodyNotes[3][0].gameObj.GetComponent<LineRenderer>());
        Play.Script(scene, "17.7 dump");
        // Indices 1 to 3 are lanes 2 to 4. The newest note in each of them belongs to the swipe
        // chain and carries a LineRenderer.
        for (int lane = 1; lane <= 3; lane++)
            Assert.NotNull(GlobalData.g_melodyNotes[lane].Last().gameObj.GetComponent<LineRenderer>());
        // "F3" formats with the current culture, matching how the label is built.
        Assert.Equal((GlobalData.g_currAudioTime * 100).ToString("F3") + "%", Find<UILabel>("ProgressLabel").text);
        // The title scrolls one letter every 0.1 s.
        const string full = "Barcarolle (Remix)\nPyotr Tchaikovsky\nAlex Rowan";
        string title = Find<UILabel>("TitleLabel").text;
        // 0.3 s later the scroll has moved on by some letters.
        Play.Script(scene, "18 dump");
        Assert.NotEqual(title, Find<UILabel>("TitleLabel").text);
        // The scrolling text wraps around, so any window of it appears inside the doubled string.
        Assert.Contains(title, full + full);
        Assert.Contains(Find<UILabel>("TitleLabel").text, full + full);
        Assert.Equal("fps: 60", Find<UILabel>("FpsLabel").text);
    }

    [Fact]
    public void ASwipeChainSpawningOutOfLaneOrderTimesEachLineFromTheNoteBefore()
    {
        // Lanes 2, 3 and 4 at 0.09, 0.08 and 0.095 of the song: all three spawn in the first frame of play, in lane order.
        GameScene scene = (GameScene)Play.Load("game");
        // The chart is read from Data/Swipe during the script, not when the scene is loaded.
        Play.WithResources("Swipe", () => Play.Script(scene, Lines(ToGame, "12.5 dump")));
        // Names follow time order, not lane order: index 2 (0.08) comes first, index 1 (0.09)
        // second and index 3 (0.095) third.
        GlobalData.GameData second = GlobalData.g_melodyNotes[1][0], first = GlobalData.g_melodyNotes[2][0], third = GlobalData.g_melodyNotes[3][0];
        // Each chained note links to the note just before it in time: it takes that note's object
        // and takes that note's start time as diffNormTime.
        Assert.Same(first.gameObj, second.swipeObj);
        Assert.Equal(first.startTime, second.diffNormTime);
        Assert.Same(second.gameObj, third.swipeObj);
        Assert.Equal(second.startTime, third.diffNormTime);
    }

    [Fact]
    public void Job5_HeldLaneScoresTheNoteAtItsTipAndAPassedNoteIsAMiss()
    {
        GameScene scene = (GameScene)Play.Load("game");
        // This value is a global static, so it stays changed for later code in this run.
        GlobalData.g_BONUS_REQUIREMENT = 1; // a bonus every hit instead of every 50
        Play.Script(scene, Lines(ToGame, "14.9 dump"));
        // The sprite is captured before the hit, because a scored note leaves its lane list.
        UISprite hit = GlobalData.g_melodyNotes[0][0].gameObj;
        Play.Script(scene, "14.95 key Z down", "15.25 key Z up", "15.6 dump");
        Assert.Equal(1, GlobalData.g_hits);
        Assert.Equal("BONUS 1", Find<UILabel>("BonusLabel").text);
        Assert.Equal(1, GlobalData.g_comboStreak);
        Assert.Equal(0, GlobalData.g_misses);
        Assert.Equal("COMBO 1", Find<UILabel>("ComboLabel").text);
        Assert.Equal("1x", Find<UILabel>("StreakLabel").text);
        Assert.Empty(GlobalData.g_melodyNotes[0]);
        // Holding the lane with a note at its tip adds no empty-hold penalty.
        Assert.Equal(0f, GlobalData.g_penaltyTime);
        // The pooled sprite keeps one colour tween for its spawn and its kill.
        Assert.Single(hit.GetComponents<TweenColor>());

        // The lane 4 beat note passes unplayed: a miss costs 0.1 health (against 2 s of regain) and the combo,
        // and the kill line takes the note.
        float health = GlobalData.g_health;
        GlobalData.GameData beat = GlobalData.g_melodyNotes[3][0];
        Play.Script(scene, "17.6 dump");
        Assert.Equal(1, GlobalData.g_misses);
        Assert.Equal(0, GlobalData.g_comboStreak);
        // Between 15.6 s and 17.6 s, health gains two seconds of regain and loses one miss
        // penalty.
        Assert.Equal(health + 2 * GlobalData.g_GAIN_PER_SEC - GlobalData.g_PENALTY_PER_MISS, GlobalData.g_health, 2);
        Play.Script(scene, "18 dump");
        Assert.DoesNotContain(beat, GlobalData.g_melodyNotes[3]);
        // Once the kill line takes the note, its pooled object goes inactive.
        Assert.False(beat.gameObj.gameObject.activeSelf);
    }

    [Fact]
    public void HoldingALaneWithNothingToHitDrainsHealthAfterAFifthOfASecondAndLosesAtZero()
    {
        GameScene scene = (GameScene)Play.Load("game");
        // X (lane index 1) is held over an empty lane. After 0.15 s the 0.2 s grace has not run
        // out yet.
        Play.Script(scene, Lines(ToGame, "12.5 key X down", "12.65 dump"));
        Assert.Equal(0f, GlobalData.g_penaltyTime);
        float health = GlobalData.g_health;
        Play.Script(scene, "13.5 dump");
        // One second of holding minus the 0.2 s grace gives about 0.8 s, allowing for frame steps.
        Assert.InRange(GlobalData.g_penaltyTime, 0.75f, 0.85f);
        // Expected health is the value at 12.65 s, plus 0.85 s of regain, minus the penalty rate
        // times the time charged.
        float expected = health + GlobalData.g_GAIN_PER_SEC * 0.85f - GlobalData.g_PENALTY_PER_SEC * GlobalData.g_penaltyTime;
        Assert.Equal(expected, GlobalData.g_health, 2);
        Play.Script(scene, "14 dump");
        Assert.True(scene.NoteManager.mAudio.pitch < 1);

        // Empty health bar: the lose sequence, then the results say how far the song got.
        Play.Script(scene, "15.5 key X up", "17 dump");
        Assert.Equal(SCENE.e_WINLOSE, GlobalData.g_CurrScene);
        Assert.False(GlobalData.g_gameWin);
        Assert.Equal("Game Over", Find<UILabel>("WinLoseLabel").text);
        // The lose screen reports song progress instead of hit statistics, and no stars are saved.
        Assert.Equal("\n\n\n\n\nCompleted:        17%", Find<UILabel>("ScoreLabel").text);
        Assert.Equal(0, PlayerPrefs.GetInt("BarcarolleMeta", 0));
        Play.Script(scene, "21 dump");
        Assert.False(scene.NoteManager.mAudio.isPlaying);

        // Back to level selection (button 5) ends the game and clears its notes.
        Play.Script(scene, "21.5 key B down", "21.6 key B up", "24 dump");
        Assert.Equal(SCENE.e_LEVEL, GlobalData.g_CurrScene);
        // Ending the game removes the lane lists entirely, not just their notes.
        Assert.Empty(GlobalData.g_melodyNotes);
        Assert.False(GlobalData.g_gameEnd);
    }

    [Fact]
    public void Job6_FinishingTheSongRatesItSavesTheStarsAndRetryStartsAfresh()
    {
        GameScene scene = (GameScene)Play.Load("game");
        // One hit and then the song runs out by 33 s.
        Play.Script(scene, Lines(ToGame, "14.95 key Z down", "15.25 key Z up", "33 dump"));
        Assert.Equal(SCENE.e_WINLOSE, GlobalData.g_CurrScene);
        Assert.True(GlobalData.g_gameWin);
        Assert.Equal(7, GlobalData.g_misses);
        Assert.Equal(1, PlayerPrefs.GetInt("BarcarolleMeta"));
        Assert.Equal("Song Complete\n", Find<UILabel>("WinLoseLabel").text);
        // 1 of the 8 notes hit shows as 012%.
        Assert.Equal("\n\n\n\n\nNotes Hit - 012%\n Precision - 100%\n        Bonus - 000%", Find<UILabel>("ScoreLabel").text);
        // One saved star lights star 0 white and leaves star 1 grey.
        Assert.Equal(Color.white, scene.Menu.winlose_stars[0].color);
        Assert.Equal(Color.grey, scene.Menu.winlose_stars[1].color);
        Assert.Equal("- - retry - levelSelect - -", Icons(scene));

        // Retry (button 3): stats and notes start again from the chart's beginning.
        Play.Script(scene, "33.5 key C down", "33.6 key C up", "34 dump");
        Assert.Equal(SCENE.e_GAME, GlobalData.g_CurrScene);
        Assert.Equal(0, GlobalData.g_hits + GlobalData.g_misses);
        Play.Script(scene, "38.5 dump");
        // The chart starts over, so lane 0 has its first note again.
        Assert.Single(GlobalData.g_melodyNotes[0]);
    }

    [Fact]
    public void Job7_PauseResumesAfterTheCountdownRestartsAndQuits()
    {
        GameScene scene = (GameScene)Play.Load("game");
        AudioSource song = scene.NoteManager.mAudio;
        // Escape pauses. The dump at 16.5 s lets the pause transition finish.
        Play.Script(scene, Lines(ToGame, "14 key Escape down", "14.05 key Escape up", "16.5 dump"));
        Assert.Equal(SCENE.e_PAUSE, GlobalData.g_CurrScene);
        float at = song.time;
        Assert.False(song.isPlaying);
        // In the pause menu, X is levelSelect, V is resume and N is restart.
        Assert.Equal("credits levelSelect audioToMute resume howToPlay restart social", Icons(scene));
        Assert.True(GlobalData.g_melodyNotes[0][0].gameObj.alpha < 1);

        // Resume (button 4): the countdown runs and the song goes on 2 s later from where it stopped.
        Play.Script(scene, "17 key V down", "17.05 key V up", "18.9 dump");
        Assert.Equal(SCENE.e_GAME, GlobalData.g_CurrScene);
        Assert.False(song.isPlaying);
        // At 18.9 s the countdown is nearly done and the song is still stopped.
        Assert.InRange(float.Parse(Find<UILabel>("Countdown").text), 0f, 0.3f);
        Play.Script(scene, "19.5 dump");
        Assert.True(song.isPlaying);
        // The song has run roughly from 19 s to 19.5 s after the countdown.
        Assert.InRange(song.time - at, 0.3f, 0.5f);

        // The pause button pauses too; restart (button 6) starts the song over.
        Play.Script(scene, "22 mouse 0 down 1240 680", "22.05 mouse 0 up 1240 680", "24 dump");
        Assert.Equal(SCENE.e_PAUSE, GlobalData.g_CurrScene);
        Play.Script(scene, "24.5 key N down", "24.55 key N up", "25 dump");
        Assert.Equal(SCENE.e_GAME, GlobalData.g_CurrScene);
        Assert.Equal(0f, GlobalData.g_currAudioTime);
        Assert.Equal(0, GlobalData.g_misses);
        Assert.Equal(0f, song.time);

        // Gaining the focus does not pause, losing it does; quit (button 2) goes back to level selection and ends the game.
        Play.Script(scene, "29.9 focus on", "30 dump");
        Assert.Equal(SCENE.e_GAME, GlobalData.g_CurrScene);
        Play.Script(scene, "30.4 focus off", "30.5 dump");
        Assert.Equal(SCENE.e_PAUSE, GlobalData.g_CurrScene);
        Play.Script(scene, "33 key X down", "33.05 key X up", "36 dump");
        Assert.Equal(SCENE.e_LEVEL, GlobalData.g_CurrScene);
        Assert.False(song.isPlaying);
        Assert.Empty(GlobalData.g_melodyNotes);
    }

    [Fact]
    public void PausingDuringTheResumeCountdownHoldsTheSongUntilTheNextResume()
    {
        GameScene scene = (GameScene)Play.Load("game");
        AudioSource song = scene.NoteManager.mAudio;
        // Paused, resumed, and paused again at 18 s, before the countdown plays the song (at about 19 s).
        Play.Script(scene, Lines(ToGame, "14 key Escape down", "14.05 key Escape up", "17 key V down", "17.05 key V up",
            "18 key Escape down", "18.05 key Escape up", "18.5 dump"));
        float at = song.time;
        Play.Script(scene, "20 dump");
        Assert.Equal(SCENE.e_PAUSE, GlobalData.g_CurrScene);
        // song.time is unchanged, so the earlier countdown did not restart playback.
        Assert.Equal(at, song.time);

        // The next resume plays the song again after its own countdown.
        Play.Script(scene, "21 key V down", "21.05 key V up", "22.9 dump");
        Assert.False(song.isPlaying);
        Play.Script(scene, "23.5 dump");
        Assert.True(song.isPlaying);
        Assert.InRange(song.time - at, 0.3f, 0.5f);
    }

    [Fact]
    public void Job8_AutoPedalTakesTheLaneButtonKeyAndInputAndGivesThemBack()
    {
        GameScene scene = (GameScene)Play.Load("game");
        GameObject pedalButton = scene.Menu.buttons[GameScene.PedalLane].gameObject;
        UILabel auto = Find<UILabel>("AutoLabel");
        // On the credits screen, where lane 4 is no menu button.
        Play.Script(scene, "5 key Z down", "5.1 key Z up", "8 key P down", "8.05 key P up", "8.2 key V down", "8.5 dump");
        Assert.True(GlobalData.g_isAutoPedalOn);
        Assert.True(auto.enabled);
        Assert.False(pedalButton.GetComponent<UIButton>().enabled);
        Assert.False(pedalButton.GetComponent<UIButtonKey>().enabled);
        Assert.False(pedalButton.GetComponent<bGlobalInputOnButtonPress>().enabled);
        // While the pedal is on, the pedal lane's button, key and input components are disabled,
        // so holding V registers nothing.
        Assert.False(GlobalData.g_input[GameScene.PedalLane]);

        Play.Script(scene, "8.6 key V up", "9 key P down", "9.05 key P up", "9.2 key V down", "9.5 dump");
        Assert.Equal(SCENE.e_CREDITS, GlobalData.g_CurrScene);
        Assert.False(GlobalData.g_isAutoPedalOn);
        Assert.False(auto.enabled);
        Assert.True(GlobalData.g_input[GameScene.PedalLane]);
        // Each digit is one lane in key order; the fourth digit, V's lane, is set once the pedal
        // gives the key back.
        Assert.Equal("input: 0001000", Find<UILabel>("InputLabel").text);
        Assert.Equal("lane: 0001000", Find<UILabel>("LanesLabel").text);

        // One click on the pedal button turns it on.
        Play.Script(scene, "9.6 key V up", "10 mouse 0 down 1240 160", "10.05 mouse 0 up 1240 160", "10.2 dump");
        Assert.True(GlobalData.g_isAutoPedalOn);
        Assert.True(auto.enabled);
    }

    [Fact]
    public void Job9_EffectsFollowInputHealthAndTheSong()
    {
        GameScene scene = (GameScene)Play.Load("game");
        // The song is a tone here, so the spectrum has something to show.
        Play.WithResources("Tone", () => Find<AudioSource>("Barcarolle").clip = (AudioClip)Resources.Load("Tone"));
        Play.Script(scene, Lines(ToGame, "13 key Z down", "13 key X down", "13.5 dump"));
        // The expected colour is a 0.1 grey plus half the sum of the two held lanes' colours, with
        // alpha forced to 1. That gives r = 1.1, g = 0.5 and b = 0.25, since Color arithmetic does
        // not clamp.
        Color input = new Color(0.1f, 0.1f, 0.1f, 1) + 0.5f * (new Color(1f, 0.2f, 0.2f, 1f) + new Color(1f, 0.6f, 0.1f, 1f));
        input.a = 1;
        Assert.Equal(input, GlobalData.g_colorFromInput);
        // The sprite is 10% white blended with 90% of the input colour.
        Assert.Equal(0.1f * Color.white + 0.9f * input, Find<UISprite>("InputSprite").color);
        Assert.Equal(input, Find<UILabel>("InputOutline").effectColor);
        Assert.InRange(Find<SpriteRenderer>("LaneGlow1").color.a, 0.55f, 0.61f);
        Assert.Equal(0.1f, Find<SpriteRenderer>("LaneGlow3").color.a, 2);
        Assert.Equal(0.3f, Find<Renderer>("Beam2").material.GetColor("_TintColor").a, 3);
        Assert.Equal(0f, Find<Renderer>("Beam3").material.GetColor("_TintColor").a);
        Assert.Equal("lane: 1100000", Find<UILabel>("LanesLabel").text);

        // Health tints the glow; the spectrum ring turns with the song; the progress indicator walks the bar.
        Play.Script(scene, "13.5 key Z up", "13.5 key X up", "14 dump");
        Color tint = Find<Renderer>("HealthGlow").material.GetColor("_TintColor");
        Assert.Equal(1 - GlobalData.g_health, tint.r, 3);
        // `*` and `%` share precedence and bind left to right, so the expected angle is (time ×
        // 900) mod 360.
        Assert.InRange(Find<Transform>("SpectrumRing").localEulerAngles.z - GlobalData.g_currAudioTime * 900 % 360, -0.5f, 0.5f);
        // The indicator trails its target by up to 20 units. For example, a fraction of 0.15
        // allows any x from -440 to -420.
        Assert.InRange(Find<Transform>("ProgressIndicator").localPosition.x, -600 + 1200 * GlobalData.g_currAudioTime - 20, -600 + 1200 * GlobalData.g_currAudioTime);
        Assert.InRange(Find<UISprite>("BeamBase").alpha, 0.1f, 0.26f);
        Assert.True(GlobalData.g_averageSpectrumVal > 0);
        Assert.Equal(GlobalData.g_spectrumSamples.Average(), GlobalData.g_averageSpectrumVal, 5);
        // The scaler grows 10 times the average spectrum value on top of 1.
        Assert.Equal(1 + 10 * GlobalData.g_averageSpectrumVal, Find<Transform>("SpectrumScaler").localScale.x, 4);

        // A touch moves its ripple under the finger and turns its emission on.
        Play.Script(scene, "14.5 touch 0 Began 640 360", "14.6 dump");
        ParticleSystem ripple = Find<ParticleSystem>("Ripple1");
        Assert.True(ripple.enableEmission);
        Assert.Equal(0f, ripple.transform.position.x, 3);
        Play.Script(scene, "14.7 touch 0 Ended 640 360", "14.8 dump");
        Assert.False(ripple.enableEmission);
    }

    [Fact]
    public void Job10_SettingsLoadDefaultsThenSaveAndTheNextStartFollowsThem()
    {
        // This value is saved without isSavedBefore, so the first start treats the save as new and
        // resets it to 0.
        PlayerPrefs.SetInt("BarcarolleMeta", 5);
        PlayerPrefs.Save();
        GameScene scene = (GameScene)Play.Load("game");
        UISlider volume = Find<UISlider>("VolumeSlider");
        UIToggle gyro = Find<UIToggle>("GyroToggle");
        Play.Script(scene, "0.5 dump");
        Assert.Equal(0.5f, volume.value);
        Assert.False(gyro.value);
        Assert.Equal(1, PlayerPrefs.GetInt("isSavedBefore"));
        Assert.Equal(0, PlayerPrefs.GetInt("BarcarolleMeta"));
        Assert.Equal("Idle", scene.Fsm.Fsm.ActiveStateName);

        // Slider dragged to the left end, gyro on, then SAVE.
        Play.Script(scene, "1 mouse 0 down 1040 460", "1.05 mousemove 900 460", "1.1 mouse 0 up 900 460", "1.2 mouse 0 down 1040 420",
            "1.3 mouse 0 up 1040 420", "1.5 event SAVE", "2 dump");
        Assert.True(Input.gyro.enabled);
        Assert.Equal("gyro on", Find<UILabel>("GyroLabel").text);
        Assert.True(((HutongGames.PlayMaker.FsmBool)scene.Fsm.Fsm.GetVariable("gyroEnabled")).Value);
        // The default of 1 means a 0 can only come from the saved value.
        Assert.Equal(0f, PlayerPrefs.GetFloat("GlobalVolume", 1));
        Assert.Equal(1, PlayerPrefs.GetInt("isGyroEnabled"));

        // The next start reads them back: silent volume, gyro on, the UI turns with the device.
        scene = (GameScene)Play.Load("game");
        Play.Script(scene, "0.5 dump");
        Assert.Equal(0f, Find<UISlider>("VolumeSlider").value);
        Assert.True(Find<UIToggle>("GyroToggle").value);
        // A volume of zero also turns the silent toggle on.
        Assert.True(Find<UIToggle>("SilentToggle").value);
        Assert.Equal("volume off", Find<UILabel>("SilentLabel").text);
        Assert.Equal(0f, Find<AudioSource>("ClickFX").volume);
        Play.Script(scene, "1 orientation LandscapeRight", "2 dump");
        // LandscapeRight turns the orientation root by 180 degrees.
        Assert.Equal(180f, Find<Transform>("OrientationRoot").localEulerAngles.z, 1);
    }
}
