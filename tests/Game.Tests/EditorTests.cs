/*
 * Drives the level editor's FSM with timed script commands and checks three results: the static
 * note, group and line lists in fnotecontainer, the tile brushes painted on the grid, and what
 * GlobalData reads back from an exported chart. Do queues commands at one script time, and Wait
 * lets the scene run until a later time. Open imports Demo.txt through the file browser, and most
 * tests start from it. Notes, Group and Brush turn the editor's state into short strings that one
 * Assert can compare. The fnotecontainer lists are static and are rebuilt on each import, so every
 * test opens the level afresh before it edits.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using Schemata;
using UnityEngine;
using Xunit;

/// <summary>
/// The level editor (jobs 11-19) through the `editor` scene's FSM, fed as its script would be.
/// Each test works in a fresh folder holding a copy of examples/Host/levels/Demo.txt, which the
/// file browser lists and the export writes under (Level_1/).
/// </summary>
public class EditorTests : IDisposable
{
    readonly string home = Directory.GetCurrentDirectory();
    /// <summary>
    /// Saved so that Dispose can restore Resources.root, which the export test points at the temp
    /// folder.
    /// </summary>
    readonly string resources = Resources.root;
    /// <summary>
    /// A new GUID for each test keeps every test's files apart from those of earlier runs.
    /// </summary>
    readonly string dir = Path.Combine(Path.GetTempPath(), "editor-" + Guid.NewGuid().ToString("N"));

    public EditorTests()
    {
        Directory.CreateDirectory(dir);
        File.Copy(RepoFile("examples/Host/levels/Demo.txt"), Path.Combine(dir, "Demo.txt"));
        // From here on, relative paths such as Barcarolle.txt and Level_1 resolve inside the temp
        // folder.
        Directory.SetCurrentDirectory(dir);
    }

    public void Dispose()
    {
        Directory.SetCurrentDirectory(home);
        Resources.root = resources;
        // The recursive delete also removes the Level_1 folder that an export writes.
        Directory.Delete(dir, true);
    }

    static string RepoFile(string path, [CallerFilePath] string here = "")
    {
        // The path of this source file comes from CallerFilePath, so the copy does not depend on
        // the working directory; two levels up from tests/Game.Tests is the folder that holds
        // examples.
        return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(here), "..", "..", path));
    }

    /// <summary>Runs the commands together, just after the current time, then one frame.</summary>
    static void Do(Scene s, params string[] commands)
    {
        // Invariant formatting keeps a dot in the time even inside InCommaCulture: at Time.time 12
        // the prefix is "12.05".
        string t = (Time.time + 0.05f).ToString("0.###", CultureInfo.InvariantCulture);
        Play.Script(s, Array.ConvertAll(commands, c => t + " " + c));
    }

    static void Wait(float seconds)
    {
        Runner.RunUntil(Time.time + seconds);
    }

    /// <summary>Opens a level (Demo.txt) from the file row and the browser; the FSM imports it.</summary>
    static EditorScene Open(EditorScene s = null, string file = "Demo.txt")
    {
        // Passing in an existing scene re-imports into it instead of loading the editor again.
        s = s ?? (EditorScene)Play.Load("editor");
        Wait(0.1f);
        Do(s, "event OPEN");
        Do(s, "click ...");
        Do(s, "click " + file);
        Wait(0.1f);
        // The FSM returns to idle only once the import has finished.
        Assert.Equal("idle", State(s));
        return s;
    }

    static string State(Scene s)
    {
        return s.Fsm.Fsm.ActiveStateName;
    }

    static string Brush(EditorScene s, int row, int col)
    {
        Rotorz.Tile.TileData t = s.Tiles.GetTile(row, col);
        // Gives null for an empty cell, otherwise a brush name such as "note", "beat", "grey" or
        // "selection".
        return t == null ? null : t.brush.name;
    }

    /// <summary>The row's notes by column, as column:type:group:state.</summary>
    static string Notes(int row)
    {
        // Copied before sorting so that the editor's own row list keeps its order. Rows 1 to 7 map
        // to lanes 0 to 6; "32:1:-1:0" is column 32, type 1, no group (-1), state 0.
        List<fnotecontainer.noteinfo> notes = new List<fnotecontainer.noteinfo>(fnotecontainer.Rowninfo[row - 1]);
        notes.Sort((a, b) => a.columnnum.CompareTo(b.columnnum));
        return string.Join(" ", notes.ConvertAll(n => n.columnnum + ":" + (int)n.type + ":" + n.group + ":" + n.state));
    }

    static string Group(int g)
    {
        // Lists a group's notes in the order they were chained, such as "2,48 3,50".
        return string.Join(" ", fnotecontainer.GroupInfo[g].ConvertAll(n => n.row + "," + n.col));
    }

    static void Cell(Scene s, string evt, int row, int col, int length = 0)
    {
        // All four commands share one script time, so the event sees the new row, column and
        // length.
        Do(s, "set row " + row, "set column " + col, "set notelength " + length, "event " + evt);
    }

    [Fact]
    public void SongListReadsEachEightLineBlock()
    {
        Scene s = Play.Load("editor");
        Wait(0.1f);
        Assert.Equal("idle", State(s));
        // Nine eight-line blocks give nine entries. For the last one, 20 s over 10 bars gives 2.0
        // s per bar, 120 bpm gives 0.5 s per beat, and 0.1 split into four beats gives 0.025.
        Assert.Equal(9, fplayListContainer.playlistinfo.Count);
        fplayListContainer.playlist last = fplayListContainer.playlistinfo[8];
        Assert.Equal(new object[] { "Songs/Silence", 20.0, 10, 120, 2.0, 0.1, 0.5, 0.025 },
            new object[] { last.titlename, last.songduration, last.numofbars, last.bpm,
                last.realtimeperbar, last.normtimeperbar, last.realtimeperbeat, last.normtimeperbeat });

        // A comma-decimal culture reads the file's dot decimals the same.
        Play.InCommaCulture(() =>
        {
            Play.Load("editor");
            Wait(0.1f);
        });
        last = fplayListContainer.playlistinfo[8];
        Assert.Equal(new[] { 20.0, 2.0, 0.1, 0.5, 0.025 },
            new[] { last.songduration, last.realtimeperbar, last.normtimeperbar, last.realtimeperbeat, last.normtimeperbeat });
    }

    [Fact]
    public void BrowserOpensLevelAndImportRebuildsIt()
    {
        EditorScene s = Open();
        Assert.Equal(Path.Combine(dir, "Demo.txt"), HutongGames.PlayMaker.Actions.fOpenFile.m_textPath);
        Assert.Equal("Demo.txt", fplayListContainer.currentfilename);
        // Index 8 is the Silence entry checked in the song-list test.
        Assert.Equal(8, fplayListContainer.currentplaylistindex);
        Assert.Equal("Silence", s.Music.clip.name);
        Assert.Equal("32:1:-1:0 80:2:-1:0", Notes(1));
        Assert.Equal("64:0:-1:1", Notes(4));
        // The type-1 note at column 32 covers columns 32 to 35, so 31 and 36 stay empty.
        Assert.Equal(new[] { null, "note", "note", null }, new[] { Brush(s, 1, 31), Brush(s, 1, 32), Brush(s, 1, 35), Brush(s, 1, 36) });
        // The eighth at 64 has state 1, so both of its columns take the beat brush.
        Assert.Equal("beat", Brush(s, 4, 65));
        Assert.Equal("2,48 3,50", Group(0));
        fnotecontainer.groupline line = Assert.Single(fnotecontainer.grouplinesinfo);
        // A line's x is the note's column and its y is -(row + 0.5): row 2 gives -2.5 and row 3
        // gives -3.5.
        Assert.Equal(new Vector3(48f, -2.5f, 0f), line.linestart);
        Assert.Equal(new Vector3(50f, -3.5f, 0f), line.lineend);
    }

    [Fact]
    public void ImportReplacesTheLevelBeingEdited()
    {
        EditorScene s = Open();
        Cell(s, "PAINT", 7, 40, 3);
        Open(s);
        // The note painted on row 7 before the re-import is gone from lane 6.
        Assert.Empty(fnotecontainer.Rowninfo[6]);
        Assert.Null(Brush(s, 7, 40));
        Assert.Equal("32:1:-1:0 80:2:-1:0", Notes(1));
        Assert.Single(fnotecontainer.GroupInfo);
        Assert.Single(fnotecontainer.grouplinesinfo);
    }

    [Fact]
    public void PaintsNotesOfFourLengths()
    {
        EditorScene s = Open();
        Cell(s, "PAINT", 5, 40, 0);
        Cell(s, "PAINT", 5, 44, 1);
        Cell(s, "PAINT", 5, 52, 2);
        Cell(s, "PAINT", 5, 64, 3);
        Assert.Equal("40:0:-1:0 44:1:-1:0 52:2:-1:0 64:3:-1:0", Notes(5));
        // The four lengths span 2, 4, 8 and 16 columns, and each note's last column takes the beat
        // brush: 40-41, 44-47, 52-59 and 64-79. Column 80 lies just past the longest note.
        Assert.Equal(new[] { "note", "note", "note", "beat", "note", "beat", "note", "beat", null },
            Array.ConvertAll(new[] { 40, 41, 46, 47, 58, 59, 78, 79, 80 }, c => Brush(s, 5, c)));
        // A note's timing is its column × 0.1 / 16, so column 40 gives 0.25.
        Assert.Equal(0.25, fnotecontainer.Rowninfo[4][0].timing, 9);
        // Every cell of a note points to the same noteinfo, from its first column (64) to its last
        // (79).
        Assert.Same(fnotecontainer.GridInfo[4][64].Mnoteinfo, fnotecontainer.GridInfo[4][79].Mnoteinfo);
    }

    [Fact]
    public void PaintRefusesOccupiedCellsAndTheGridEnd()
    {
        EditorScene s = Open();
        // A 4-column note at 30 would overlap the note at 32, so nothing is painted.
        Cell(s, "PAINT", 1, 30, 1);
        // The grid ends at column 1919: a 16-column note at 1905 would reach 1920 and is refused,
        // while a 2-column note at 1918 fits.
        Cell(s, "PAINT", 7, 1905, 3);
        Cell(s, "PAINT", 7, 1918, 0);
        Assert.Equal("32:1:-1:0 80:2:-1:0", Notes(1));
        Assert.Null(Brush(s, 1, 30));
        Assert.Equal("1918:0:-1:0", Notes(7));
        Assert.Null(Brush(s, 7, 1905));
    }

    [Fact]
    public void ReleasedClickTogglesAnEighthsBeatState()
    {
        EditorScene s = Open();
        Cell(s, "PAINT", 5, 40, 0);
        // Column 41 is the second half of the eighth at 40, so this paint is refused.
        Cell(s, "PAINT", 5, 41, 0);
        Assert.Equal("40:0:-1:0", Notes(5));
        // In these tests a mouse x of 8 pixels per column aims at a column: 328 is column 41.
        Do(s, "mouse 0 down 328 300");
        // A release followed by PAINT on an existing eighth flips its state rather than painting
        // again.
        Do(s, "mouse 0 up 328 300", "event PAINT");
        Assert.Equal("40:0:-1:1", Notes(5));
        Assert.Equal(new[] { "beat", "beat" }, new[] { Brush(s, 5, 40), Brush(s, 5, 41) });
        // A TOGGLE with no click before it leaves the state as it was.
        Cell(s, "TOGGLE", 5, 41);
        Assert.Equal("40:0:-1:1", Notes(5));
        Do(s, "mouse 0 down 328 300");
        Do(s, "mouse 0 up 328 300", "event TOGGLE");
        Assert.Equal("40:0:-1:0", Notes(5));
        Assert.Equal(new[] { "note", "note" }, new[] { Brush(s, 5, 40), Brush(s, 5, 41) });

        // A release on the empty cell before the eighth toggles nothing.
        Do(s, "mouse 0 down 312 300");
        // 312 is column 39, the empty cell just before the eighth.
        Do(s, "mouse 0 up 312 300", "set column 39", "event PAINT");
        Do(s, "mouse 0 down 312 300");
        Do(s, "mouse 0 up 312 300", "event TOGGLE");
        Assert.Equal("40:0:-1:0", Notes(5));
        Assert.Null(Brush(s, 5, 0));

        // With no note brush, turning a beat eighth off erases its tiles.
        ((HutongGames.PlayMaker.FsmObject)s.Fsm.Fsm.GetVariable("notebrush")).Value = null;
        // 512 is column 64, the beat eighth imported on row 4.
        Do(s, "mouse 0 down 512 300");
        Do(s, "mouse 0 up 512 300", "set row 4", "set column 64", "event TOGGLE");
        Assert.Equal("64:0:-1:0", Notes(4));
        Assert.Equal(new string[] { null, null }, new[] { Brush(s, 4, 64), Brush(s, 4, 65) });
    }

    [Fact]
    public void RecordPreviewsAndInsertsEighthsAlongTheCursorSpan()
    {
        EditorScene s = Open();
        // Column 120 is 15 s into the 20-second song: 120 / 160 × 20.
        Do(s, "set column 120", "mouse 0 up 960 300", "event SEEK");
        Do(s, "event PLAY");
        Wait(0.25f);
        Do(s, "event RECORD7");
        // The stored line is the column at RECORD time, rounded up: the music time / 20 × 160.
        int stored = (int)Math.Ceiling(s.Music.time / 20f * 160f);
        Assert.Equal(stored, ((HutongGames.PlayMaker.FsmInt)s.Fsm.Fsm.GetVariable("storedline")).Value);
        Wait(0.95f);
        // The cursor's x is the column it stands on.
        int now = (int)Math.Ceiling(s.LineCursor.transform.position.x);
        // The grey preview reaches the column just before the cursor.
        Assert.Equal("grey", Brush(s, 7, now - 1));
        Do(s, "event INSERT");
        List<string> expected = new List<string>();
        // One eighth is inserted every two columns, from the stored column through the cursor's
        // column.
        for (int c = stored; c <= now; c += 2)
            expected.Add(c + ":0:-1:0");
        Assert.Equal(string.Join(" ", expected), Notes(7));
        Assert.Equal(new[] { "note", "beat" }, new[] { Brush(s, 7, stored), Brush(s, 7, stored + 1) });
        // Nothing is written before the stored column.
        Assert.Null(Brush(s, 7, stored - 1));
        // After the insert, the FSM goes back to following playback.
        Assert.Equal("follow", State(s));
    }

    [Fact]
    public void RecordToTheSongEndErasesItsPreviewAndKeepsTheNoteItCrosses()
    {
        EditorScene s = Open();
        // A type-1 note at 157 covers columns 157 to 160.
        Cell(s, "PAINT", 7, 157, 1);
        // Column 152 is 19 s, so 1.3 s of play runs past the 20-second end.
        Do(s, "set column 152", "mouse 0 up 1216 300", "event SEEK");
        Do(s, "event PLAY");
        Do(s, "event RECORD7");
        Wait(0.9f);
        Assert.Equal("grey", Brush(s, 7, 155));
        Wait(0.4f);
        // At the song's end the cursor is back at x 0.
        Assert.Equal(0f, s.LineCursor.transform.position.x);
        Do(s, "event INSERT");
        // The insert adds nothing. The preview is erased, and the note that the preview crossed
        // keeps its tiles.
        Assert.Equal("157:1:-1:0", Notes(7));
        Assert.Equal(new[] { null, null, "note", "beat" },
            new[] { Brush(s, 7, 0), Brush(s, 7, 155), Brush(s, 7, 157), Brush(s, 7, 160) });
    }

    [Fact]
    public void GreyFillsTheLeadInAndTheColumnAfterTheSong()
    {
        EditorScene s = Open();
        Do(s, "event GREY");
        Assert.Equal(new[] { "grey", "grey", null, "grey", null },
            new[] { Brush(s, 0, 0), Brush(s, 5, 31), Brush(s, 5, 32), Brush(s, 3, 160), Brush(s, 3, 159) });
        Cell(s, "PAINT", 5, 30, 0);
        // A cell that GREY has filled takes no paint.
        Assert.Empty(fnotecontainer.Rowninfo[4]);

        // A listed song whose clip is missing has no length to find the last column by.
        File.WriteAllText("Barcarolle.txt", "Barcarolle\n20\n10\n2\n0.1\n0,0,0,0,0,0,0\n");
        Open(s, "Barcarolle.txt");
        Assert.Null(s.Music.clip);
        Do(s, "event GREY");
        // GREY gives up and leaves the FSM in idle.
        Assert.Equal("idle", State(s));
    }

    [Fact]
    public void GroupChainsNotesAndKeepsTheirLines()
    {
        EditorScene s = Open();
        Do(s, "set firstgrid false");
        Cell(s, "GROUP", 1, 32);
        // A second click on the same note opens no new group.
        Cell(s, "GROUP", 1, 32);
        Assert.Single(fnotecontainer.GroupInfo);
        Cell(s, "GROUP", 1, 80);
        Cell(s, "GROUP", 6, 96);
        // These clicks add nothing: an empty cell, the same cell after GREY, row 8 and column
        // 1920.
        Cell(s, "GROUP", 3, 4);
        Do(s, "event GREY");
        Cell(s, "GROUP", 3, 4);
        Cell(s, "GROUP", 8, 32);
        Cell(s, "GROUP", 2, 1920);
        Assert.Equal("idle", State(s));
        // The new chain is group 1, because the import already holds group 0.
        Assert.Equal("1,32 1,80 6,96", Group(1));
        Assert.Equal("32:1:1:0 80:2:1:0", Notes(1));
        Assert.Equal("96:3:1:0", Notes(6));
        // There are three lines: the imported one, 32 to 80, and 80 to 96.
        Assert.Equal(3, fnotecontainer.grouplinesinfo.Count);
        fnotecontainer.groupline last = fnotecontainer.grouplinesinfo[2];
        Assert.Equal(new Vector3(80f, -1.5f, 0f), last.linestart);
        Assert.Equal(new Vector3(96f, -6.5f, 0f), last.lineend);
        Assert.Equal(6, last.lineendrowcol.row);
        // fDrawGroupingLines draws each kept line after the camera renders.
        Assert.Equal(3, GL.lines.Length);
        Assert.Equal(last.lineend, GL.lines[2].end);
        Assert.Equal(Color.red, GL.lines[2].color);
    }

    [Fact]
    public void GroupingALongNoteByItsMiddleLeavesTheNoteAfterIt()
    {
        EditorScene s = Open();
        Cell(s, "PAINT", 5, 40, 1);
        Cell(s, "PAINT", 5, 44, 0);
        Cell(s, "PAINT", 4, 70, 1);
        Cell(s, "PAINT", 4, 74, 0);
        Do(s, "set firstgrid false");
        Cell(s, "GROUP", 1, 32);
        // Column 42 lies inside the 4-column note at 40, so that note joins the group; the note at
        // 44 does not.
        Cell(s, "GROUP", 5, 42);
        Cell(s, "GROUP", 4, 72);
        Assert.Equal("1,32 5,40 4,70", Group(1));
        Assert.Equal("40:1:1:0 44:0:-1:0", Notes(5));
        Assert.Equal("64:0:-1:1 70:1:1:0 74:0:-1:0", Notes(4));
    }

    [Fact]
    public void DeleteErasesTheWholeNoteAndSplitsItsGroup()
    {
        EditorScene s = Open();
        // Column 83 lies inside the 8-column note at 80, so the whole of 80 to 87 is erased.
        Cell(s, "DELETE", 1, 83);
        Assert.Equal("32:1:-1:0", Notes(1));
        Assert.Null(Brush(s, 1, 80));
        Assert.Null(Brush(s, 1, 87));
        // A second delete on the now empty cell changes nothing.
        Cell(s, "DELETE", 1, 83);
        Assert.Equal("32:1:-1:0", Notes(1));

        Cell(s, "PAINT", 4, 70, 1);
        Cell(s, "PAINT", 5, 80, 2);
        Do(s, "set firstgrid false");
        foreach (int[] n in new[] { new[] { 1, 32 }, new[] { 2, 48 }, new[] { 4, 70 }, new[] { 5, 80 } })
            Cell(s, "GROUP", n[0], n[1]);
        // Column 49 is part of the eighth at 48, the second note in group 1's chain of 32, 48, 70
        // and 80. The note at 32 is left alone and drops to -1, while 70 and 80 become group 2.
        Cell(s, "DELETE", 2, 49);
        Assert.Equal("32:1:-1:0", Notes(1));
        Assert.Equal("", Group(1));
        Assert.Equal("4,70 5,80", Group(2));
        Assert.Equal("64:0:-1:1 70:1:2:0", Notes(4));
        // The line from 70 to 80 survives, and both lines that touched 48 are removed.
        fnotecontainer.groupline left = Assert.Single(fnotecontainer.grouplinesinfo, l => l.linestartrowcol.col == 70);
        Assert.Equal(80, left.lineendrowcol.col);
        Assert.DoesNotContain(fnotecontainer.grouplinesinfo, l => l.linestartrowcol.col == 48 || l.lineendrowcol.col == 48);

        // Deleting the first of two leaves the other alone: it leaves the group too.
        Cell(s, "DELETE", 4, 70);
        Assert.Equal("", Group(2));
        Assert.Equal("80:2:-1:0", Notes(5));
    }

    [Fact]
    public void SelectionPastesAtTheCursorColumnAndClears()
    {
        EditorScene s = Open();
        Do(s, "event PASTE");
        // With nothing selected, PASTE adds no notes.
        Assert.Equal(2, fnotecontainer.Rowninfo[1].Count + fnotecontainer.Rowninfo[2].Count);
        Cell(s, "SELECT", 2, 49);
        Cell(s, "SELECT", 3, 50);
        // Clicks on an empty cell, and on the same cell after GREY, select nothing.
        Cell(s, "SELECT", 3, 20);
        Do(s, "event GREY");
        Cell(s, "SELECT", 3, 20);
        Assert.Equal(new[] { "selection", "selection" }, new[] { Brush(s, 2, 48), Brush(s, 3, 51) });
        // The paste keeps the selection's spacing: 48 and 50 land on 136 and 138, and the pasted
        // notes form a new group with its line.
        Do(s, "set cursorcolumn 136", "event PASTE");
        Assert.Equal("48:0:0:0 136:0:1:0", Notes(2));
        Assert.Equal("50:0:0:0 138:0:1:0", Notes(3));
        Assert.Equal("2,136 3,138", Group(1));
        Assert.Contains(fnotecontainer.grouplinesinfo, l => l.linestartrowcol.col == 136 && l.lineendrowcol.col == 138);
        // At the grid's end only the first fits: the group holds it alone.
        Do(s, "set cursorcolumn 1918", "event PASTE");
        Assert.Equal("2,1918", Group(2));
        Do(s, "event CLEAR");
        Assert.Empty(fnotecontainer.CopyInfo);
        // CLEAR paints the selected tiles back with the note brush.
        Assert.Equal(new[] { "note", "note" }, new[] { Brush(s, 2, 48), Brush(s, 3, 51) });

        // With no note brush, clearing the selection erases it.
        ((HutongGames.PlayMaker.FsmObject)s.Fsm.Fsm.GetVariable("notebrush")).Value = null;
        Cell(s, "SELECT", 2, 48);
        Do(s, "event CLEAR");
        Assert.Empty(fnotecontainer.CopyInfo);
        Assert.Equal(new string[] { null, null }, new[] { Brush(s, 2, 48), Brush(s, 2, 49) });
    }

    [Fact]
    public void ExportedChartIsReadBackByTheGame()
    {
        EditorScene s = (EditorScene)Play.Load("editor");
        Wait(0.1f);
        Do(s, "event EXPORT");
        // With no level open, EXPORT writes nothing.
        Assert.False(Directory.Exists("Level_1"));
        Open(s);
        Cell(s, "PAINT", 7, 64, 3);
        // Written and read in a comma-decimal culture, the chart keeps its times.
        Play.InCommaCulture(() =>
        {
            Do(s, "event EXPORT");
            Assert.True(File.Exists(Path.Combine(dir, "Level_1", "Demo.txt")));

            Resources.root = dir;
            // Reset to 0 so that the later check sees only the groups of this read.
            GlobalData.max_swipe = 0;
            // The path is relative to Resources.root and carries no extension.
            GlobalData.g_Filename = "Level_1/Demo";
            GlobalData.DataExtract();
        });
        List<List<Note>> lanes = null;
        GlobalData.GetDataList(ref lanes);
        Assert.Equal(20f, GlobalData.GetAudioDuration());
        Assert.Equal(0.1f, GlobalData.GetBarNormDuration());
        Assert.Equal(7, GlobalData.g_TotalNotes);
        for (int lane = 0; lane < 7; lane++)
        {
            Assert.Equal(fnotecontainer.Rowninfo[lane].Count, lanes[lane].Count);
            for (int j = 0; j < lanes[lane].Count; j++)
            {
                fnotecontainer.noteinfo n = fnotecontainer.Rowninfo[lane][j];
                Note read = lanes[lane][j];
                Assert.Equal((AUDIO_TRACK)lane, read.mAT);
                Assert.Equal((float)n.timing, read.mStartTime);
                // The end time is the start plus 0.1 × the note's columns / 16: a type-3 note
                // spans 16 columns, so its end is 0.1 after its start.
                Assert.Equal((float)(n.timing + 0.1 * fnotecontainer.numberofgrid(n.type) / 16), read.mEndTime);
                // Each note spawns 0.1 before it starts.
                Assert.Equal(read.mStartTime - 0.1f, read.mSpawnTime);
                Assert.Equal((int)n.type, (int)read.mBrushType);
                Assert.Equal(n.group, read.mSwipeID);
                Assert.Equal(n.state == 1, read.isBeatNote);
            }
        }
        Assert.Equal(fnotecontainer.GroupInfo.Count, GlobalData.max_swipe);
        // The note painted at column 64 starts at 64 × 0.1 / 16 = 0.4.
        Assert.Equal(0.4f, lanes[6][0].mStartTime);
        Assert.Equal(0.5f, lanes[6][0].mEndTime);
    }

    [Fact]
    public void SeekPlayAndPauseMoveTheMusicCursor()
    {
        EditorScene s = Open();
        Do(s, "set column 80", "mouse 0 down 640 300", "mouse 0 up 640 300", "event SEEK");
        // Column 80 is 80 / 160 × 20 = 10 s.
        Assert.Equal(10f, s.Music.time, 3);
        Assert.False(s.Music.isPlaying);
        Assert.Equal(80f, s.LineCursor.transform.position.x, 3);
        Do(s, "event PLAY");
        Wait(1f);
        Assert.Equal("play", State(s));
        float x = s.Music.time / 20f * 160f;
        // The cursor moves 8 columns a second, so after one second it is near 88.
        Assert.InRange(x, 87f, 89f);
        Assert.Equal(x, s.LineCursor.transform.position.x, 1);
        Assert.Equal(x, s.MainCamera.transform.position.x, 1);
        // The timeline moves 1440 units over the 20-second song.
        Assert.Equal(s.Music.time / 20f * 1440f, s.Timeline.position.x, 1);
        Do(s, "set column 40", "mouse 0 up 320 300", "event SEEK");
        // A seek during playback switches to follow and keeps the music playing, now at column 40,
        // which is 5 s.
        Assert.Equal("follow", State(s));
        Assert.True(s.Music.isPlaying);
        Assert.InRange(s.Music.time, 5f, 5.1f);
        // Pressing A pauses playback and returns the FSM to idle.
        Do(s, "key A down");
        Assert.False(s.Music.isPlaying);
        Assert.Equal("idle", State(s));
        // CHECK in idle leaves the FSM in idle.
        Do(s, "event CHECK");
        Assert.Equal("idle", State(s));
    }

    [Fact]
    public void SongEndFinishesListeningAndFadesTheVolume()
    {
        EditorScene s = Open();
        // Column 156 is 19.5 s, so the song ends about 0.5 s after the play starts.
        Do(s, "set column 156", "mouse 0 up 1248 300", "event SEEK");
        Do(s, "event PLAY");
        Do(s, "event LISTEN");
        Wait(0.3f);
        Assert.Equal("listen", State(s));
        Wait(0.5f);
        Assert.Equal("idle", State(s));
        // The volume is partway through its fade when listening ends.
        Assert.InRange(s.Music.volume, 0.01f, 0.99f);
        Wait(1f);
        Assert.Equal(0f, s.Music.volume);
    }

    [Fact]
    public void ZoomStepsClampAndPauseFlagFollowsTheVariable()
    {
        EditorScene s = Open();
        Do(s, "event ZOOMIN");
        Wait(0.05f);
        // One step in brings the orthographic size to 40.
        Assert.Equal(40f, s.MainCamera.orthographicSize);
        for (int i = 0; i < 12; i++)
            Do(s, "event ZOOMOUT");
        Wait(0.05f);
        // Twelve steps out stop at 90, the largest size.
        Assert.Equal(90f, s.MainCamera.orthographicSize);
        // PAUSE copies the gamepause variable into GlobalData.g_gamePause.
        Do(s, "set gamepause true", "event PAUSE");
        Assert.True(GlobalData.g_gamePause);
        Do(s, "set gamepause false", "event PAUSE");
        Assert.False(GlobalData.g_gamePause);
    }

    [Fact]
    public void TileFlagsAndPositionsReadBack()
    {
        EditorScene s = Open();
        // Column 33 lies inside the type-1 note at 32, so a tile exists there to flag.
        Do(s, "set row 1", "set column 33", "event SOLID", "set flag 3", "event USERFLAG", "event POSITION");
        HutongGames.PlayMaker.Fsm fsm = s.Fsm.Fsm;
        Assert.True(((HutongGames.PlayMaker.FsmBool)fsm.GetVariable("issolid")).Value);
        Assert.True(((HutongGames.PlayMaker.FsmBool)fsm.GetVariable("hasflag")).Value);
        // Only flag 3 is set.
        Assert.True(s.Tiles.GetTile(1, 33).GetUserFlag(3));
        Assert.False(s.Tiles.GetTile(1, 33).GetUserFlag(2));
        // The tile's world position is (column, -(row + 0.5), 0).
        Assert.Equal(new Vector3(33f, -1.5f, 0f), ((HutongGames.PlayMaker.FsmVector3)fsm.GetVariable("tileworldpos")).Value);
        foreach (int col in new[] { 32, 40 })
        {
            // Column 32 belongs to the same note, but its own tile was never flagged; column 40 is
            // empty.
            Do(s, "set column " + col, "event READFLAGS");
            Assert.False(((HutongGames.PlayMaker.FsmBool)fsm.GetVariable("issolid")).Value);
            Assert.False(((HutongGames.PlayMaker.FsmBool)fsm.GetVariable("hasflag")).Value);
        }

        // An empty cell has no flags to set: both actions leave it empty and finish.
        Assert.DoesNotContain("Exception", Play.Logged(() => Do(s, "set column 70", "event SOLID", "event USERFLAG")));
        Assert.Equal("idle", State(s));
        // The empty cell still has no tile.
        Assert.Null(s.Tiles.GetTile(1, 70));
    }
}
