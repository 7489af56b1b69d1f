// The host's scenes: each builds in code the objects and component settings a Unity scene file held.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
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

    /// <summary>
    /// Puts the types' static fields back as a new start of the program holds them: cleared, then their
    /// initializers run again (reflection's TypeInitializer.Invoke does not rerun them), so a scene loaded
    /// twice in one process starts from the same state.
    /// </summary>
    protected static void ResetStatics(params Type[] types)
    {
        foreach (Type type in types)
        {
            foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (!f.IsLiteral && !f.IsInitOnly)
                    f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
            if (type.TypeInitializer == null)
                continue;
            DynamicMethod rerun = new DynamicMethod("Rerun" + type.Name, null, Type.EmptyTypes, type.Module, true);
            ILGenerator il = rerun.GetILGenerator();
            il.Emit(OpCodes.Call, type.TypeInitializer);
            il.Emit(OpCodes.Ret);
            rerun.Invoke(null, null);
        }
    }

    /// <summary>Resets the engine and builds the named scene.</summary>
    public static Scene Load(string name)
    {
        if (!All.ContainsKey(name))
            throw new ArgumentException("unknown scene '" + name + "'; scenes: " + string.Join(", ", All.Keys));
        Engine.Reset();
        // The project's layers (its tag manager): Lane1..Lane7 are layers 8-14.
        for (int i = 0; i < 7; i++)
            LayerMask.layerNames[8 + i] = "Lane" + (i + 1);
        Scene scene = All[name]();
        scene.Build();
        return scene;
    }
}
