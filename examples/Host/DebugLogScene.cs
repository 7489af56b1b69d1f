// Host scene `debuglog` (job 25): the on-screen debug log. "DebugLog UI Root (2D)" holds the sixteen
// labels bDebugLog fills (Label0_Bottom(FirstToUpdate) at the bottom, Label1..Label15 above it);
// bInitDebugLog starts the log, bDebugLogExample logs the screen size, key D logs a random number
// (bTestDebugLog) and key A, or a touch ending, runs the file test (bFileIOTest).
using System.IO;
using UnityEngine;

public class DebugLogScene : Scene
{
    UILabel[] labels = new UILabel[16];

    public override void Build()
    {
        // The root first, so bInitDebugLog starts before the scripts that log.
        GameObject root = Proto.Make("DebugLog UI Root (2D)", null, 0, 0);
        root.AddComponent<bInitDebugLog>();
        for (int i = 0; i < 16; i++)
        {
            string name = i == 0 ? "Label0_Bottom(FirstToUpdate)" : "Label" + i;
            labels[i] = Proto.Make(name, root.transform, 0, 20 * i).AddComponent<UILabel>();
        }
        Proto.Make("Example", null, 0, 0).AddComponent<bDebugLogExample>();
        Proto.Make("Tester", null, 0, 0).AddComponent<bTestDebugLog>();
        Proto.Make("FileIO", null, 0, 0).AddComponent<bFileIOTest>();
    }

    /// <summary>The sixteen lines as shown, top (Label15) to bottom (Label0).</summary>
    public override void Dump(TextWriter w)
    {
        for (int i = 15; i >= 0; i--)
            w.WriteLine(labels[i].name + ": " + labels[i].text);
    }
}
