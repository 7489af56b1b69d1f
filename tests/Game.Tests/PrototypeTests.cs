// The prototype scenes (jobs 20-26) through the host's scenes and the game's own scripts, with input
// fed as a player would. Screen pixel = (640 + 72x, 360 + 72y) for world (x, y) (Proto.MainCamera).
using System.Collections;
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

public class PrototypeTests
{
    /// <summary>
    /// Formats a lane as space-separated "start-end" pairs in list order, so "2-2.5 4-5" is two
    /// notes. An empty lane gives "". Each item is cast to MelodyNoteLean, so any other item type
    /// in the list throws.
    /// </summary>
    static string Lane(ArrayList lane)
    {
        string s = "";
        foreach (MelodyNoteLean n in lane)
            s += (s.Length > 0 ? " " : "") + n.start + "-" + n.end;
        return s;
    }

    /// <summary>
    /// Reads the active state of the named object's PlayMakerFSM. A name that matches no object
    /// fails with a null reference, not with an assertion message.
    /// </summary>
    static string State(string owner)
    {
        return GameObject.Find(owner).GetComponent<PlayMakerFSM>().Fsm.ActiveStateName;
    }

    static Vector3 At(string name)
    {
        return GameObject.Find(name).transform.position;
    }

    // Job 20: the runner's FSM loads the melody chart on its first frame.
    [Fact]
    public void RunnerRoutesEachMelodyLineToItsPressColumnsLaneAndSkipsABadOne()
    {
        // The dump at 0.05 s lets the runner's first frame run. That frame loads the chart into
        // the static lane lists checked below.
        string log = Play.WithResources("BadLane", () => Play.Script(Play.Load("runner"), "0.05 dump"));

        Assert.Equal("2-2.5 4-5", Lane(LoadMelodyNoteEvents.g_MelodyNotesLeanArray1));
        Assert.Equal("3-3.5", Lane(LoadMelodyNoteEvents.g_MelodyNotesLeanArray4));
        Assert.Equal("6-6.25", Lane(LoadMelodyNoteEvents.g_MelodyNotesLeanArray8));
        // Summing the counts checks in one assertion that lanes 2, 3, 5, 6 and 7 all stayed empty.
        Assert.Equal(0, LoadMelodyNoteEvents.g_MelodyNotesLeanArray2.Count + LoadMelodyNoteEvents.g_MelodyNotesLeanArray3.Count
            + LoadMelodyNoteEvents.g_MelodyNotesLeanArray5.Count + LoadMelodyNoteEvents.g_MelodyNotesLeanArray6.Count
            + LoadMelodyNoteEvents.g_MelodyNotesLeanArray7.Count);
        // Exactly one log entry must carry the toPress error. So the bad melody line is reported
        // once, while the good lines still reach their lanes.
        Assert.Single(log.Split('\n'), l => l.Contains("Error: toPress is parsed wrongly"));
    }

    [Fact]
    public void MelodyLevelsFallBackToLevelOneAndAMalformedLineFailsTheWholeChart()
    {
        // The chart's dot decimals read the same in a comma-decimal culture.
        Play.InCommaCulture(() => LoadMelodyNoteEvents.Load(0));
        Assert.Equal("2-3", Lane(LoadMelodyNoteEvents.g_MelodyNotesLeanArray1));
        // A level number with no chart of its own must still fill lane 1, with the notes asserted
        // next.
        LoadMelodyNoteEvents.Load(7);
        Assert.Equal("2-2.5 6-6.25", Lane(LoadMelodyNoteEvents.g_MelodyNotesLeanArray1));

        string log = Play.WithResources("Malformed", () => LoadMelodyNoteEvents.Load(1));
        Assert.Contains("Error: GameplayController: parse fail: INCONSISTENT_NUM_ATTRIB", log);
        // Lane 1 was filled by the loads above, yet it is empty after the parse failure. So a
        // failed load keeps no notes from the bad chart and none from the previous one.
        Assert.Empty(LoadMelodyNoteEvents.g_MelodyNotesLeanArray1);
        Assert.Empty(LoadMelodyNoteEvents.g_MelodyNotesLeanArray2);

        log = Play.WithResources("Missing", () => LoadMelodyNoteEvents.Load(1));
        Assert.Contains("Error: GameplayController: Resource.Load() failed", log);
        // A missing resource likewise ends with lane 1 empty.
        Assert.Empty(LoadMelodyNoteEvents.g_MelodyNotesLeanArray1);
    }

    [Fact]
    public void RunnerWalksWithTheSongPollsTheLaneKeysAndDropsTheNotesItPassed()
    {
        Scene s = Play.Load("runner");
        // Z goes down at 2.9 s and is still held at the 3.2 s dump. The dump must list the lane 2
        // note spanning 3.00-3.50 as sounding.
        string dump = Play.Script(s, "2.9 key Z down", "3.2 dump");
        Assert.Contains(dump.Split('\n'), l => l.TrimEnd() == "sounding now: lane 2 3.00-3.50");
        AudioSource bgm = GameObject.Find("BGM").GetComponent<AudioSource>();
        // The runner's z follows song time at 320 units per 20 s. For example, at bgm.time 3.2
        // that is 51.2, checked to three decimals.
        Assert.Equal(320f * bgm.time / 20f, At("Runner").z, 3);
        // While Z is held, testRotation reports index 0 pressed and index 1 not.
        Assert.True(InputHandler.testRotation(0));
        Assert.False(InputHandler.testRotation(1));
        // Note1 (ends 2.5 s) is passed and dropped; Note2 (3.0 s) is still ahead.
        Assert.Equal("Note5", GlobalData.g_melodyNotes[0][0].gameObj.name);
        Assert.Equal("Note2", GlobalData.g_melodyNotes[1][0].gameObj.name);

        Play.Script(s, "20.5 key Z up");
        Assert.False(bgm.isPlaying);
        // Precision 0 rounds both sides to whole units. For example, 0.999 × 320 = 319.68 rounds
        // to 320, so the runner's z must also round to 320.
        Assert.Equal(0.999f * 320f, At("Runner").z, 0);
        // By the end of the song, every note in the first four lanes has been passed and dropped.
        Assert.All(GlobalData.g_melodyNotes.GetRange(0, 4), lane => Assert.Empty(lane));
    }

    // Job 21: the cube follows the touch that claimed it.
    [Fact]
    public void CubeFollowsItsTouchDownOntoTheGemPressingItsInputAndSpringsBackWhenLetGo()
    {
        Scene s = Play.Load("pieces");
        GameObject cube = GameObject.Find("Cube");
        ParticleSystem sparkles = cube.GetComponent<ParticleSystem>();
        // Were it sent before the cube lands on the gem, OFF_GEM would end the drag.
        s.Fsm.Fsm.AddTransition("Following", "OFF_GEM", "Rest");
        // By the screen mapping, these touches are at world y 1, 0.5 and -0.5 on x 0. After the
        // last one, the cube is still asserted at y 0.
        Play.Script(s, "0.5 touch 0 Began 640 432", "0.6 touch 0 Moved 640 396", "0.7 touch 0 Moved 640 324");
        Assert.Equal("Following", s.Fsm.Fsm.ActiveStateName);
        Assert.Equal(0f, cube.transform.position.y);
        Assert.True(GlobalData.g_input[0]);
        Assert.True(bGlobalVariables.fingerIndexTable[0]);
        Assert.True(sparkles.isPlaying);
        Assert.True(((FsmBool)s.Fsm.Fsm.GetVariable("onGem")).Value);

        // The touch ends at 0.8 s and the dump comes at 1.0 s. That gap gives the cube time to
        // spring back to y 1.
        Play.Script(s, "0.8 touch 0 Ended 640 360", "1.0 dump");
        Assert.Equal("Waiting", s.Fsm.Fsm.ActiveStateName);
        Assert.Equal(1f, cube.transform.position.y, 3);
        Assert.False(GlobalData.g_input[0]);
        Assert.False(bGlobalVariables.fingerIndexTable[0]);
        // Release must clear all three things the drag set: the input flag, the finger slot and
        // the sparkles.
        Assert.False(sparkles.isPlaying);
    }

    [Fact]
    public void HammerIsClaimedOnlyByATouchMovingDownWhileATapSwitchesIt()
    {
        Scene s = Play.Load("pieces");
        GameObject hammer = GameObject.Find("Hammer");
        // Screen (280, 468) is world (-5, 1.5), the hammer's rest position. A touch that begins
        // and ends there without moving down is only a tap.
        Play.Script(s, "0.5 touch 1 Began 280 468", "0.6 touch 1 Ended 280 468");
        Assert.Equal("Idle", State("Hammer"));
        // After the tap the material is Cool. The drag and release that follow must leave it Cool.
        Assert.Equal("Cool", hammer.renderer.sharedMaterial.name);

        // Dragged below the floor, it stops at its destination (y 0).
        Play.Script(s, "1.0 touch 2 Began 280 468", "1.0 touch 2 Moved 280 450", "1.2 touch 2 Moved 280 300");
        Assert.Equal("Drag", State("Hammer"));
        Assert.True(bGlobalVariables.fingerIndexTable[2]);
        Assert.Equal(0f, hammer.transform.position.y);

        Play.Script(s, "1.3 touch 2 Ended 280 300", "1.6 dump");
        Assert.Equal("Idle", State("Hammer"));
        // Half a second after release, the hammer is back at its rest height of 1.5.
        Assert.Equal(1.5f, hammer.transform.position.y, 3);
        Assert.False(bGlobalVariables.fingerIndexTable[2]);
        Assert.Equal("Cool", hammer.renderer.sharedMaterial.name);

        // A touch landing still claims it once it moves down.
        Play.Script(s, "2.0 touch 3 Began 280 468", "2.1 touch 3 Moved 280 450");
        Assert.Equal("Drag", State("Hammer"));
    }

    [Fact]
    public void KeysSwapWhenOneOfTwoTouchesEndsAndSwitchUnderATouchEndingAlone()
    {
        Scene s = Play.Load("pieces");
        // Screen x 820 is world x 2.5, where Key1 sits. A lone touch ending there leaves Key1 in
        // place and Cool.
        Play.Script(s, "0.5 touch 3 Began 820 432", "0.7 touch 3 Ended 820 432");
        Assert.Equal(2.5f, At("Key1").x);
        Assert.Equal("Cool", GameObject.Find("Key1").renderer.sharedMaterial.name);

        // Touch 3 stays on Key1 while touch 4 taps world x 5.5. When touch 4 ends, Key1 and Key3
        // trade x positions, and Key2 at 4 is untouched.
        Play.Script(s, "1.0 touch 3 Began 820 432", "1.0 touch 4 Began 1036 432", "1.2 touch 4 Ended 1036 432");
        Assert.Equal(5.5f, At("Key1").x);
        Assert.Equal(2.5f, At("Key3").x);
        Assert.Equal(4f, At("Key2").x);

        // The hammer is outside the keys' layer: ending touches on it and on Key2 together swaps nothing.
        Play.Script(s, "1.3 touch 3 Ended 820 432", "1.5 touch 5 Began 280 468", "1.5 touch 6 Began 928 432", "1.7 touch 5 Ended 280 468", "1.7 touch 6 Ended 928 432");
        Assert.Equal(4f, At("Key2").x);
        Assert.Equal(-5f, At("Hammer").x);
    }

    // Job 22.
    [Fact]
    public void SlideButtonSlidesDownWhileHeldAndBackWhenReleasedAndTheDialTurnsOnAClick()
    {
        Scene s = Play.Load("button");
        // Screen (424, 504) is world (-3, 2). With the touch still held, the button has slid down
        // to y -2 by 1.2 s.
        Play.Script(s, "0.5 touch 0 Began 424 504", "1.2 dump");
        Assert.Equal("Hold", s.Fsm.Fsm.ActiveStateName);
        Assert.Equal(-2f, At("SlideButton").y, 3);
        Assert.True(((FsmBool)s.Fsm.Fsm.GetVariable("collision")).Value);

        // The touch ends at world y -2. After release the button returns to y 2, and touchIndex
        // drops back to -1.
        Play.Script(s, "1.5 touch 0 Ended 424 216", "2.2 dump");
        Assert.Equal("Pick", s.Fsm.Fsm.ActiveStateName);
        Assert.Equal(2f, At("SlideButton").y, 3);
        Assert.Equal(-1, s.Fsm.Fsm.GetFsmInt("touchIndex").Value);

        // Two clicks land at world (0, 3.33) and (4, 0). Afterwards the dial's x angle must be 90.
        Play.Script(s, "2.5 mouse 0 down 640 600", "2.6 mouse 0 up 640 600", "2.7 mouse 0 down 928 360", "2.8 mouse 0 up 928 360", "3.5 dump");
        Assert.Equal(90f, GameObject.Find("Dial").transform.eulerAngles.x, 1);
    }

    [Fact]
    public void SlideButtonHeldByASecondFingerKeepsHoldingWhenTheFirstLifts()
    {
        Scene s = Play.Load("button");
        // Touch 0 begins away from the button, at world (3.61, -3.61), and touch 1 begins on it.
        // Lifting touch 0 must leave touchIndex at 1 and the FSM in Hold, with no exception
        // logged.
        string log = Play.Logged(() => Play.Script(s, "0.5 touch 0 Began 900 100", "0.5 touch 1 Began 424 504", "1.3 touch 0 Ended 900 100", "1.5 dump"));
        Assert.Equal(1, s.Fsm.Fsm.GetFsmInt("touchIndex").Value);
        Assert.Equal("Hold", s.Fsm.Fsm.ActiveStateName);
        Assert.DoesNotContain("Exception", log);
    }

    // Job 23.
    [Fact]
    public void BoardMovesAButtonDownIntoAnEmptySocketButNotRightIntoAFilledOne()
    {
        Scene s = Play.Load("board");
        // The press at world x -4.5 is released at about x -3.06 on the same height, a drag to the
        // right. Button1 stays at Socket5, and Button2 keeps Socket6.
        Play.Script(s, "0.5 mouse 0 down 316 468", "0.6 mouse 0 up 420 468", "0.9 dump");
        Assert.Equal(At("Socket5"), At("Button1"));
        Assert.Equal(At("Socket6"), At("Button2"));

        // The blocked drag let its button go: a press on Socket6 grabs Button2.
        Play.Script(s, "1.0 mouse 0 down 532 468", "1.1 mouse 0 up 532 330", "1.5 dump");
        Assert.Equal(At("Socket2"), At("Button2"));

        // The same downward drag from Button1's place sends Button1 to Socket1.
        Play.Script(s, "2.0 mouse 0 down 316 468", "2.1 mouse 0 up 316 330", "2.5 dump");
        Assert.Equal(At("Socket1"), At("Button1"));
    }

    // Job 24.
    [Fact]
    public void OnlyTheHatGuyCollectsDiamondsTheCameraTrailsItAndTheButtonReadsTheRightHalf()
    {
        Scene s = Play.Load("hatguy");
        Play.Script(s, "1.3 dump");
        Assert.Null(GameObject.Find("Diamond1"));
        Assert.Null(GameObject.Find("Diamond2"));
        Assert.NotNull(GameObject.Find("Diamond3"));
        Vector3 guy = At("HatGuy"), cam = At("Main Camera");
        // The camera's y must lie between the guy's y and 0. Its z must equal the guy's z minus 5,
        // to the nearest unit.
        Assert.InRange(cam.y, guy.y, 0f);
        Assert.Equal(guy.z - 5f, cam.z, 0);

        HatGuyTouchButton button = GameObject.Find("TouchButton").GetComponent<HatGuyTouchButton>();
        // Screen x 300 is in the left half of the 1280-wide screen and leaves the button
        // unpressed. The touch at x 1000, in the right half, presses it.
        Play.Script(s, "1.4 touch 0 Began 300 300");
        Assert.False(button.isPressed);
        Play.Script(s, "1.5 touch 1 Began 1000 300");
        Assert.True(button.isButtonDown && button.isPressed);
        // One frame later isButtonDown has dropped, while isPressed stays true because touch 1 has
        // not ended.
        Play.Script(s, "1.6 dump");
        Assert.False(button.isButtonDown);
        Assert.True(button.isPressed);
    }

    // Job 25.
    [Fact]
    public void DebugLogKeepsSixteenLinesNewestAtTheBottom()
    {
        Scene s = Play.Load("debuglog");
        UILabel[] labels = new UILabel[16];
        for (int i = 0; i < 16; i++)
            labels[i] = GameObject.Find(i == 0 ? "Label0_Bottom(FirstToUpdate)" : "Label" + i).GetComponent<UILabel>();
        Play.Script(s, "0.1 key D down", "0.2 key D up");
        string firstRandom = labels[0].text;
        // One D press writes a random line into label 0 and pushes the screen size line, already
        // shown, up to label 1.
        Assert.EndsWith("Screen res: 1280x720", labels[1].text);

        // Nine more random lines, then the file test's six: the screen size line scrolls off.
        string[] lines = new string[20];
        for (int i = 0; i < 9; i++)
        {
            // Invariant formatting keeps the script times in dot decimals whatever the current
            // culture. The nine presses go down at 0.3 s to 1.9 s and up at 0.4 s to 2.0 s.
            lines[2 * i] = (0.3 + 0.2 * i).ToString("0.0", System.Globalization.CultureInfo.InvariantCulture) + " key D down";
            lines[2 * i + 1] = (0.4 + 0.2 * i).ToString("0.0", System.Globalization.CultureInfo.InvariantCulture) + " key D up";
        }
        lines[18] = "2.5 key A down";
        lines[19] = "2.6 key A up";
        Play.Script(s, lines);
        // The screen size line, 10 random lines and six file lines make 17 lines for 16 labels. So
        // the first random line reaches the top, and the screen size line is gone.
        Assert.Equal(firstRandom, labels[15].text);
        for (int i = 6; i < 15; i++)
            Assert.Contains(": random text: ", labels[i].text);
        Assert.EndsWith(": writing...", labels[5].text);
        // Labels 0-5 hold the six file lines: "writing..." is oldest at label 5, and the file
        // count is newest at label 0.
        Assert.EndsWith(": files in path after: 0", labels[0].text);
    }

    // Job 26.
    [Fact]
    public void SplashWaitSkipsToTheNextSceneOnAKeyThenFadesTheLogoAndPolls()
    {
        Scene s = Play.Load("misc");
        GUITexture logo = GameObject.Find("Logo").GetComponent<GUITexture>();
        // A goal off to the side: the note's long (y) axis points along its way to it.
        GameObject.Find("NoteGoal").transform.position = new Vector3(4, -3, 20);
        Play.Script(s, "0.4 dump");
        Assert.Equal("Wait", s.Fsm.Fsm.ActiveStateName);
        Assert.InRange(At("Mover").x, 1.5f, 1.7f);
        Vector3 up = GameObject.Find("Note").transform.up, way = new Vector3(4, 0, 20).normalized;
        // Only x and z are compared with the normalized (4, 0, 20), which is about (0.196, 0,
        // 0.981). These match only if up has almost no y part.
        Assert.Equal(way.x, up.x, 3);
        Assert.Equal(way.z, up.z, 3);
        // No level has been requested before the key press.
        Assert.Null(Application.requestedLevel);

        Play.Logged(() => Play.Script(s, "0.5 key Space down", "0.6 key Space up"));
        Assert.Equal("MainMenu", Application.requestedLevel);
        Assert.Equal("Fade", s.Fsm.Fsm.ActiveStateName);
        Play.Script(s, "1.1 dump");
        // Half a second into the fade, alpha is between 0.4 and 0.5.
        Assert.InRange(logo.color.a, 0.4f, 0.5f);
        Play.Script(s, "1.8 dump");
        Assert.Equal("Started", s.Fsm.Fsm.ActiveStateName);
        // By 1.8 s the FSM has reached Started, and the logo's alpha is at or near 0.
        Assert.InRange(logo.color.a, 0f, 0.02f);

        // The gyro label and gravity follow the device.
        Play.Script(s, "1.9 orientation LandscapeLeft", "1.9 gyro 0.1 0.2 0.3 0.9", "1.9 gravity 0.2 -1 0", "2 dump");
        Assert.Equal("LandscapeLeft, (0.10, 0.20, 0.30, 0.90)", GameObject.Find("GyroLabel").GetComponent<UILabel>().text);
        // A gravity reading of (0.2, -1, 0) must give Physics.gravity an x of 1 and a y of -8.81.
        Assert.Equal(1f, Physics.gravity.x, 3);
        Assert.Equal(-8.81f, Physics.gravity.y, 3);
    }

    [Fact]
    public void LogoWaitsAndFadesInFullWhenItsStatesAreEnteredAgain()
    {
        Scene s = Play.Load("misc");
        GUITexture logo = GameObject.Find("Logo").GetComponent<GUITexture>();
        Play.Script(s, "3.2 dump");
        Assert.Equal("Started", s.Fsm.Fsm.ActiveStateName);

        // This transition gives Started a way back to Wait, so the logo's states can be entered a
        // second time.
        s.Fsm.Fsm.AddTransition("Started", "AGAIN", "Wait");
        // Alpha is set back to 1 so the second fade is measured from full.
        logo.color = new Color(1, 1, 1, 1);
        Play.Script(s, "3.3 event AGAIN", "4.3 dump");
        // A second after the event, the FSM is still waiting.
        Assert.Equal("Wait", s.Fsm.Fsm.ActiveStateName);
        Play.Script(s, "5.8 dump");
        Assert.Equal("Fade", s.Fsm.Fsm.ActiveStateName);
        // Alpha is mid-range in the second fade. So the fade starts again from full instead of
        // staying at the 0 where the first one ended.
        Assert.InRange(logo.color.a, 0.4f, 0.6f);
    }
}
