// The host's scenes: each builds in code the objects and component settings a Unity scene file held.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public abstract class Scene
{
    /// <summary>The scene's PlayMaker FSM, the target of the script's `event` and `set`; null where it has none.</summary>
    public PlayMakerFSM Fsm;

    public abstract void Build();

    /// <summary>The scene's state for `dump`.</summary>
    public abstract void Dump(TextWriter w);

    public static readonly Dictionary<string, Func<Scene>> All = new Dictionary<string, Func<Scene>>
    {
        { "game", () => new GameScene() },
        { "editor", () => new EditorScene() },
        { "runner", () => new RunnerScene() },
        { "pieces", () => new PiecesScene() },
        { "button", () => new ButtonScene() },
        { "board", () => new BoardScene() },
        { "hatguy", () => new HatGuyScene() },
        { "debuglog", () => new DebugLogScene() },
        { "misc", () => new MiscScene() },
    };

    /// <summary>Resets the engine and builds the named scene.</summary>
    public static Scene Load(string name)
    {
        if (!All.ContainsKey(name))
            throw new ArgumentException("unknown scene '" + name + "'; scenes: " + string.Join(", ", All.Keys));
        Engine.Reset();
        Scene scene = All[name]();
        scene.Build();
        return scene;
    }
}
