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
        GameObject root = Proto.Obj("DebugLog UI Root (2D)", Vector3.zero);
        root.AddComponent<bInitDebugLog>();
        for (int i = 0; i < 16; i++)
        {
            string name = i == 0 ? "Label0_Bottom(FirstToUpdate)" : "Label" + i;
            labels[i] = Proto.Obj(name, new Vector3(0, 20 * i, 0), root.transform).AddComponent<UILabel>();
        }
        Proto.Obj("Example", Vector3.zero).AddComponent<bDebugLogExample>();
        Proto.Obj("Tester", Vector3.zero).AddComponent<bTestDebugLog>();
        Proto.Obj("FileIO", Vector3.zero).AddComponent<bFileIOTest>();
    }

    /// <summary>The sixteen lines as shown, top (Label15) to bottom (Label0).</summary>
    public override void Dump(TextWriter w)
    {
        for (int i = 15; i >= 0; i--)
            w.WriteLine(labels[i].name + ": " + labels[i].text);
    }
}
