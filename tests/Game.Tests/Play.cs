using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Loads a host scene and runs script lines against it, as the host's start does.</summary>
static class Play
{
    public static Scene Load(string name)
    {
        return Scene.Load(name);
    }

    /// <summary>Runs the lines (`SECONDS COMMAND ARGS`) and returns what `dump` and the runner printed.</summary>
    public static string Script(Scene scene, params string[] lines)
    {
        StringWriter w = new StringWriter();
        Assert.True(Runner.Run(scene, lines, w), w.ToString());
        return w.ToString();
    }

    /// <summary>What the game printed (Debug.Log, Application) while the action ran.</summary>
    public static string Logged(Action action)
    {
        TextWriter old = Console.Out;
        StringWriter w = new StringWriter();
        Console.SetOut(w);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(old);
        }
        return w.ToString();
    }

    /// <summary>Runs the action with Resources read from tests/Game.Tests/Data/FOLDER; returns what it logged.</summary>
    public static string WithResources(string folder, Action action)
    {
        string old = Resources.root;
        Resources.root = Path.Combine(AppContext.BaseDirectory, "Data", folder);
        try
        {
            return Logged(action);
        }
        finally
        {
            Resources.root = old;
        }
    }

    /// <summary>Runs the action in a comma-decimal culture (de-DE), then restores the current one.</summary>
    public static void InCommaCulture(Action action)
    {
        CultureInfo culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            action();
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }
}
