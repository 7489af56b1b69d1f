// The start: `dotnet run --project examples/Host -- SCENE [SCRIPT]` builds SCENE and runs SCRIPT's input against it.
using System;
using System.IO;

public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length < 1 || args.Length > 2)
        {
            Console.WriteLine("usage: Host SCENE [SCRIPT]   scenes: " + string.Join(", ", Scene.All.Keys));
            return 2;
        }
        Scene scene = Scene.Load(args[0]);
        string[] lines = args.Length == 2 ? File.ReadAllLines(args[1]) : new string[] { "10 dump" };
        return Runner.Run(scene, lines, Console.Out) ? 0 : 1;
    }
}
