// The `editor` scene: the level editor as its Unity scene held it. A Rotorz tile grid (8 rows of
// fnotecontainer.numberofcolumn cells, row 0 left free as the actions expect 1-based note rows)
// with fContainerInit, the five brushes, the line cursor, the Music source, an orthographic main
// camera (LineRenderer, fDrawGroupingLines), a timeline camera with bRenderPlayCursor, and one
// PlayMakerFSM: "start" runs fImportPlayList, then "idle" waits for the script's events, each
// entering the state of one editor action and coming back on FINISHED.
//
// Layout: cells are 1 x 1 and the grid sits half a cell left, so column c is centred on world
// x = c (fDigitalAudioCursor puts the cursor on cell 0's centre for column 0). fCursorMove and
// fDigitalAudioCursor place the cursor in world columns, while fStoreLinePos, fKeyboardInsert and
// fphantomnotedisplay read its local x at two units a column: the cursor hangs under a track
// scaled by one half along x, so both readings agree. The main camera starts centred on the
// 160 columns of the demo song at 8 pixels a column (screen x = 8 * column while its x is 80).
// bRenderPlayCursor maps the whole song onto 1440 units and moves its own camera there, which
// the grid camera cannot share with fCursorMove, so it has a camera of its own. The Music source
// starts with the silent clip, as bRenderPlayCursor reads the clip's length from the first frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using Rotorz.Tile;
using Rotorz.Tile.PlayMakerActions;
using UnityEngine;

public class EditorScene : Scene
{
    public const int Rows = 8;

    public TileSystem Tiles;
    public AudioSource Music;
    public GameObject LineCursor;
    public Camera MainCamera;
    public Transform Timeline;

    readonly Dictionary<string, NamedVariable> shown = new Dictionary<string, NamedVariable>();
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    public override void Build()
    {
        // The game keeps the editor's data in statics; a fresh scene starts them as a fresh program does.
        ResetStatics(typeof(fnotecontainer), typeof(fplayListContainer), typeof(fOpenFile), typeof(GlobalData));

        GameObject music = new GameObject("Music");
        Music = music.AddComponent<AudioSource>();
        Music.clip = Resources.Load("Songs/Silence") as AudioClip;

        GameObject grid = new GameObject("TileSystem");
        grid.transform.position = new Vector3(-0.5f, 0f, 0f);
        Tiles = grid.AddComponent<TileSystem>();
        Tiles.CreateSystem(Vector3.one, Rows, fnotecontainer.numberofcolumn);
        grid.AddComponent<fContainerInit>();

        GameObject track = new GameObject("CursorTrack");
        track.transform.localScale = new Vector3(0.5f, 1f, 1f);
        LineCursor = new GameObject("LineCursor");
        LineCursor.transform.parent = track.transform;
        LineCursor.transform.position = new Vector3(0f, -Rows / 2f, 0f);

        GameObject cam = new GameObject("Main Camera");
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(80f, -Rows / 2f, -10f);
        MainCamera = cam.AddComponent<Camera>();
        MainCamera.orthographic = true;
        MainCamera.orthographicSize = 45f;
        cam.AddComponent<LineRenderer>();
        cam.AddComponent<fDrawGroupingLines>();

        GameObject timeline = new GameObject("TimelineCamera");
        Timeline = timeline.transform;
        timeline.AddComponent<Camera>().orthographic = true;
        bRenderPlayCursor playCursor = timeline.AddComponent<bRenderPlayCursor>();
        playCursor.bgm = Music;
        playCursor.lr = timeline.AddComponent<LineRenderer>();

        Fsm = new GameObject("Editor").AddComponent<PlayMakerFSM>();
        BuildFsm(Fsm.Fsm, cam);
    }

    T Var<T>(Fsm fsm, string name, T v) where T : NamedVariable
    {
        shown[name] = v;
        return fsm.AddVariable(name, v);
    }

    void BuildFsm(Fsm fsm, GameObject cam)
    {
        FsmObject ts = fsm.AddVariable("tilesystem", new FsmObject { Value = Tiles });
        FsmObject note = fsm.AddVariable("notebrush", new FsmObject { Value = new Brush("note") });
        FsmObject beat = fsm.AddVariable("beatbrush", new FsmObject { Value = new Brush("beat") });
        FsmObject select = fsm.AddVariable("selectbrush", new FsmObject { Value = new Brush("selection") });
        FsmObject grey = fsm.AddVariable("greybrush", new FsmObject { Value = new Brush("grey") });
        FsmObject gridBrush = fsm.AddVariable("gridbrush", new FsmObject { Value = new Brush("grid") });
        FsmGameObject cursor = fsm.AddVariable("linecursor", new FsmGameObject { Value = LineCursor });

        FsmInt row = Var(fsm, "row", new FsmInt());
        FsmInt column = Var(fsm, "column", new FsmInt());
        FsmInt length = Var(fsm, "notelength", new FsmInt());
        FsmInt variation = fsm.AddVariable("variation", new FsmInt { Value = -1 });
        FsmInt stored = Var(fsm, "storedline", new FsmInt());
        FsmInt pasteAt = Var(fsm, "cursorcolumn", new FsmInt());
        FsmBool firstgrid = Var(fsm, "firstgrid", new FsmBool());
        FsmVector3 tilepos = Var(fsm, "tileworldpos", new FsmVector3());
        FsmInt first = fsm.AddVariable("firstcolumn", new FsmInt());
        FsmInt last = fsm.AddVariable("lastcolumn", new FsmInt());
        FsmInt total = fsm.AddVariable("totalcolumns", new FsmInt { Value = fnotecontainer.numberofcolumn });
        FsmBool following = Var(fsm, "camerafollowing", new FsmBool { Value = true });
        FsmBool pause = Var(fsm, "gamepause", new FsmBool());
        FsmBool solid = Var(fsm, "solid", new FsmBool { Value = true });
        FsmBool isSolid = Var(fsm, "issolid", new FsmBool());
        FsmInt flag = Var(fsm, "flag", new FsmInt { Value = 1 });
        FsmBool flagOn = Var(fsm, "flagon", new FsmBool { Value = true });
        FsmBool hasFlag = Var(fsm, "hasflag", new FsmBool());
        FsmFloat mouseX = fsm.AddVariable("mousex", new FsmFloat());
        FsmFloat mouseY = fsm.AddVariable("mousey", new FsmFloat());

        fsm.AddState("start", new fImportPlayList());
        fsm.AddState("idle");
        fsm.AddTransition("start", "FINISHED", "idle");

        // Actions that several states run, each state with its own copy.
        Func<FsmStateAction> follow = () => new fCursorMove { tileSystemComponent = ts, Music = Music.gameObject, LineCursor = cursor };
        Func<FsmStateAction> camera = () => new fAudioPlayCursor { isCameraFollowing = following, sourceBGM = Music };
        Func<FsmStateAction> position = () => new GetTilePosition { tileSystemComponent = ts, rowIndex = row, columnIndex = column,
            space = Space.World, positionFrom = PositionFrom.Center, position = tilepos };
        Func<FsmStateAction> readSolid = () => new GetTileSolidFlag { tileSystemComponent = ts, rowIndex = row, columnIndex = column,
            storeResult = isSolid };
        Func<FsmStateAction> readFlag = () => new GetTileUserFlag { tileSystemComponent = ts, rowIndex = row, columnIndex = column,
            flagNumber = flag, storeResult = hasFlag };

        // Job 12: the file row and browser, then the import.
        Tool(fsm, "OPEN", "open", "import", new fOpenFile());
        fsm.AddState("import", new fImportfile { tileSystemComponent = ts, brush = note, beatbrush = beat, Music = Music.gameObject });
        fsm.AddTransition("import", "FINISHED", "idle");

        // Jobs 13-17: editing the grid.
        Tool(fsm, "PAINT", "paint", "idle", new fPaintTilesByNote { tileSystemComponent = ts, brush = note, brushse = beat,
            rowIndex = row, columnIndex = column, NoteBrushIndex = length, variationIndex = variation });
        Tool(fsm, "TOGGLE", "toggle", "idle", new fChangeState { tileSystemComponent = ts, brush = note, brushse = beat,
            rowIndex = row, columnIndex = column });
        Tool(fsm, "GREY", "grey", "idle", new fGreyFirstLastRow { tileSystemComponent = ts, brush = grey, gridbrush = gridBrush,
            TotalNumberOfColumn = total, audioSrc = Music });
        Tool(fsm, "DELETE", "delete", "idle", new fDeleteTile { tileSystemComponent = ts, rowIndex = row, columnIndex = column });
        Tool(fsm, "GROUP", "group", "idle", position(),
            new fGroupNotes { tileSystemComponent = ts, firstgrid = firstgrid, GridRow = row, GridColumn = column, tileworldpos = tilepos });
        Tool(fsm, "SELECT", "select", "idle", new fSelectNote { tileSystemComponent = ts, brush = select, rowIndex = row, columnIndex = column });
        Tool(fsm, "PASTE", "paste", "idle", new fPaste { tileSystemComponent = ts, brush = note, sidebrush = beat, Cursorcol = pasteAt });
        Tool(fsm, "CLEAR", "clear", "idle", new fClearContainer { tileSystemComponent = ts, brush = note, beatbrush = beat });
        Tool(fsm, "EXPORT", "export", "idle", new fExportMap { Music = Music.gameObject });

        // Job 18: the music cursor. "play" and "follow" keep the cursor and camera on the song
        // until it stops; from them a lane's RECORD stores the cursor column and previews the
        // held span, and INSERT fills it with eighths.
        Tool(fsm, "SEEK", "seek", "idle", Seek(ts, column, mouseX, mouseY, cursor, false));
        fsm.AddState("play", new fAudioRewind { sourceBGM = Music, IsRewind = true }, follow(), camera(), Playing(null, "STOPPED", true));
        fsm.AddState("follow", follow(), camera(), Playing(null, "STOPPED", true));
        fsm.AddState("seekplaying", Seek(ts, column, mouseX, mouseY, cursor, true));
        fsm.AddState("listen", new fAudioPlay { audioSource = Music }, new fFadeAndReturnWhenAudioStops { audio = Music });
        fsm.AddState("fade", new fAudioFade { audioSource = Music });
        fsm.AddTransition("idle", "PLAY", "play");
        fsm.AddTransition("seekplaying", "FINISHED", "follow");
        fsm.AddTransition("listen", "FINISHED", "fade");
        fsm.AddTransition("fade", "FINISHED", "idle");
        foreach (string playing in new[] { "play", "follow" })
        {
            fsm.AddTransition(playing, "STOPPED", "idle");
            fsm.AddTransition(playing, "SEEK", "seekplaying");
            fsm.AddTransition(playing, "LISTEN", "listen");
        }
        for (int lane = 1; lane < Rows; lane++)
        {
            string record = "record" + lane, insert = "insert" + lane;
            fsm.AddState(record, new fStoreLinePos { linecursor = cursor, storeline = stored },
                new fphantomnotedisplay { tileSystemComponent = ts, brush = grey, rowIndex = lane, linecursor = cursor,
                    FirstColumn = first, LastColumn = last },
                follow());
            fsm.AddState(insert, new fKeyboardInsert { tileSystemComponent = ts, brush = note, brushse = beat, rowIndex = lane,
                linecursor = cursor, OldLinePos = stored, NoteBrushIndex = length, variationIndex = variation });
            foreach (string from in new[] { "idle", "play", "follow" })
                fsm.AddTransition(from, "RECORD" + lane, record);
            fsm.AddTransition(record, "INSERT", insert);
            fsm.AddTransition(insert, "FINISHED", "follow");
        }
        fsm.AddState("check", Playing("PLAYING", "SILENT", false));
        fsm.AddTransition("idle", "CHECK", "check");
        fsm.AddTransition("check", "PLAYING", "follow");
        fsm.AddTransition("check", "SILENT", "idle");
        Tool(fsm, "ZOOMIN", "zoomin", "idle", Zoom(cam, -5f));
        Tool(fsm, "ZOOMOUT", "zoomout", "idle", Zoom(cam, 5f));
        Tool(fsm, "PAUSE", "pause", "idle", new fgamepause { IsGamePause = pause });

        // Job 19: tile flags and positions of the cell at (row, column).
        Tool(fsm, "SOLID", "solid", "idle",
            new SetTileSolidFlag { tileSystemComponent = ts, rowIndex = row, columnIndex = column, setSolid = solid }, readSolid());
        Tool(fsm, "USERFLAG", "userflag", "idle",
            new SetTileUserFlag { tileSystemComponent = ts, rowIndex = row, columnIndex = column, flagNumber = flag, setFlag = flagOn }, readFlag());
        Tool(fsm, "READFLAGS", "readflags", "idle", readSolid(), readFlag());
        Tool(fsm, "POSITION", "position", "idle", position());
    }

    /// <summary>A state entered from idle by the event, going to `back` when its actions finish.</summary>
    static void Tool(Fsm fsm, string evt, string state, string back, params FsmStateAction[] actions)
    {
        fsm.AddState(state, actions);
        fsm.AddTransition("idle", evt, state);
        fsm.AddTransition(state, "FINISHED", back);
    }

    fDigitalAudioCursor Seek(FsmObject ts, FsmInt column, FsmFloat x, FsmFloat y, FsmGameObject cursor, bool playing)
    {
        return new fDigitalAudioCursor { tileSystemComponent = ts, Music = Music.gameObject, columnIndex = column,
            MouseXPosition = x, MouseYPosition = y, LineCursor = cursor, MusicPlaying = playing };
    }

    fIsAudioPlaying Playing(string isTrue, string isFalse, bool everyFrame)
    {
        return new fIsAudioPlaying { audioSource = Music, isTrue = isTrue == null ? null : new FsmEvent(isTrue),
            isFalse = new FsmEvent(isFalse), everyFrame = everyFrame };
    }

    static fOrthoCamIncrementSize Zoom(GameObject cam, float delta)
    {
        return new fOrthoCamIncrementSize { gameObject = new FsmOwnerDefault { GameObject = cam },
            _orthoCamSizeMin = 5f, _orthoCamSizeMax = 90f, _deltaSize = delta };
    }

    public override void Dump(TextWriter w)
    {
        List<fplayListContainer.playlist> songs = fplayListContainer.playlistinfo;
        int current = fplayListContainer.currentplaylistindex;
        w.WriteLine("state " + Fsm.Fsm.ActiveStateName + "; songs " + songs.Count + "; current "
            + (current < 0 ? "none" : current + " " + songs[current].titlename + " (" + songs[current].bpm + " bpm, "
                + songs[current].numofbars + " bars)") + "; file " + (fplayListContainer.currentfilename ?? "none"));
        w.WriteLine(string.Format(Inv, "music {0} time {1:F2}/{2:F2} playing {3} volume {4:F2}; cursor x {5:F2}; "
            + "camera x {6:F2} size {7:F0}; timeline x {8:F1}; pause {9}",
            Music.clip == null ? "none" : Music.clip.name, Music.time, Music.clip == null ? 0f : Music.clip.length, Music.isPlaying,
            Music.volume, LineCursor.transform.position.x, MainCamera.transform.position.x, MainCamera.orthographicSize,
            Timeline.position.x, GlobalData.g_gamePause));
        StringBuilder vars = new StringBuilder("vars");
        foreach (KeyValuePair<string, NamedVariable> v in shown)
            vars.Append(' ').Append(v.Key).Append('=').Append(Show(v.Value.GetType().GetProperty("Value").GetValue(v.Value)));
        w.WriteLine(vars);

        w.WriteLine("tiles:");
        for (int r = 0; r < Tiles.RowCount; r++)
        {
            List<string> runs = new List<string>();
            int start = -1;
            string kind = null;
            for (int c = 0; c <= Tiles.ColumnCount; c++)
            {
                TileData t = c < Tiles.ColumnCount ? Tiles.GetTile(r, c) : null;
                string k = t == null ? null : t.brush.name + Flags(t);
                if (k == kind)
                    continue;
                if (kind != null)
                    runs.Add(kind + " " + (start == c - 1 ? start.ToString() : start + "-" + (c - 1)));
                kind = k;
                start = c;
            }
            if (runs.Count > 0)
                w.WriteLine("  row " + r + ": " + string.Join(", ", runs));
        }
        w.WriteLine("notes:");
        for (int r = 0; r < fnotecontainer.Rowninfo.Count && r < Rows - 1; r++)
        {
            if (fnotecontainer.Rowninfo[r].Count == 0)
                continue;
            List<string> notes = fnotecontainer.Rowninfo[r].ConvertAll(
                n => "col " + n.columnnum + " " + n.type + " group " + n.group + " state " + n.state);
            w.WriteLine("  row " + (r + 1) + ": " + string.Join(", ", notes));
        }
        for (int g = 0; g < fnotecontainer.GroupInfo.Count; g++)
            w.WriteLine("group " + g + ": " + string.Join(" ", fnotecontainer.GroupInfo[g].ConvertAll(n => "(" + n.row + "," + n.col + ")")));
        foreach (fnotecontainer.groupline l in fnotecontainer.grouplinesinfo)
            w.WriteLine("line (" + l.linestartrowcol.row + "," + l.linestartrowcol.col + ")-(" + l.lineendrowcol.row + ","
                + l.lineendrowcol.col + ") " + Show(l.linestart) + " " + Show(l.lineend));
        foreach (fnotecontainer.copyinfo c in fnotecontainer.CopyInfo)
            w.WriteLine("copy row " + c.rownum + " " + c.startgrid + "-" + c.endgrid + " " + c.Mnoteinfo.type + " state " + c.Mnoteinfo.state);

        string export = "Level_1/" + fplayListContainer.currentfilename;
        if (fplayListContainer.currentfilename != null && File.Exists(export))
        {
            string[] lines = File.ReadAllLines(export);
            w.WriteLine("file " + export + ": " + lines.Length + " lines, counts " + (lines.Length > 5 ? lines[5] : "?"));
        }
    }

    static string Flags(TileData t)
    {
        string s = t.SolidFlag ? " solid" : "";
        for (int f = 1; f <= 16; f++)
            if (t.GetUserFlag(f))
                s += " flag" + f;
        return s.Length == 0 ? "" : " [" + s.Substring(1) + "]";
    }

    static string Show(object v)
    {
        return v is Vector3 ? Proto.V((Vector3)v) : v.ToString();
    }
}
