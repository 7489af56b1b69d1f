using System.IO;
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
}
