/*
 * Keeps a static on-screen log of the 16 most recent lines in a fixed-size queue shown through 16
 * labels. Init must run once before Append, because Append dequeues before it enqueues and would
 * fail on an empty queue. The queue always holds exactly 16 entries after Init, and each Append
 * pushes out the oldest line.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class bDebugLog
{
    /// <summary>
    /// Index 0 is the bottom label and shows the newest line. Index 15 is the top label and shows
    /// the oldest.
    /// </summary>
    public static UILabel[] g_uiLabels = new UILabel[16];
    static private Queue<string> stringQueue = new Queue<string>();

    private static void Swap<T>(ref T lhs, ref T rhs)
    {
        T temp;
        temp = lhs;
        lhs = rhs;
        rhs = temp;
    }

    public static void Init()
    {
        // Each label object must exist under exactly these names, or GetComponent is called on
        // null.
        g_uiLabels[0] = GameObject.Find("Label0_Bottom(FirstToUpdate)").GetComponent<UILabel>();
        g_uiLabels[1] = GameObject.Find("Label1").GetComponent<UILabel>();
        g_uiLabels[2] = GameObject.Find("Label2").GetComponent<UILabel>();
        g_uiLabels[3] = GameObject.Find("Label3").GetComponent<UILabel>();
        g_uiLabels[4] = GameObject.Find("Label4").GetComponent<UILabel>();
        g_uiLabels[5] = GameObject.Find("Label5").GetComponent<UILabel>();
        g_uiLabels[6] = GameObject.Find("Label6").GetComponent<UILabel>();
        g_uiLabels[7] = GameObject.Find("Label7").GetComponent<UILabel>();
        g_uiLabels[8] = GameObject.Find("Label8").GetComponent<UILabel>();
        g_uiLabels[9] = GameObject.Find("Label9").GetComponent<UILabel>();
        g_uiLabels[10] = GameObject.Find("Label10").GetComponent<UILabel>();
        g_uiLabels[11] = GameObject.Find("Label11").GetComponent<UILabel>();
        g_uiLabels[12] = GameObject.Find("Label12").GetComponent<UILabel>();
        g_uiLabels[13] = GameObject.Find("Label13").GetComponent<UILabel>();
        g_uiLabels[14] = GameObject.Find("Label14").GetComponent<UILabel>();
        g_uiLabels[15] = GameObject.Find("Label15").GetComponent<UILabel>();

        // Clearing first lets Init run again without the queue growing past 16 entries.
        stringQueue.Clear();
        // set the 16 lines as empty lines
        stringQueue.Enqueue("<Label 15>");
        stringQueue.Enqueue("<Label 14>");
        stringQueue.Enqueue("<Label 13>");
        stringQueue.Enqueue("<Label 12>");
        stringQueue.Enqueue("<Label 11>");
        stringQueue.Enqueue("<Label 10>");
        stringQueue.Enqueue("<Label 9>");
        stringQueue.Enqueue("<Label 8>");
        stringQueue.Enqueue("<Label 7>");
        stringQueue.Enqueue("<Label 6>");
        stringQueue.Enqueue("<Label 5>");
        stringQueue.Enqueue("<Label 4>");
        stringQueue.Enqueue("<Label 3>");
        stringQueue.Enqueue("<Label 2>");
        stringQueue.Enqueue("<Label 1>");
        stringQueue.Enqueue("<Label 0>"); // this won't get updated unless a new line is logged

        // set the UI based on the initial state of the queue
        var arr = stringQueue.ToArray(); // will return stuff in queue order
        for (var i = 0; i < 16; i++)
        {
            // ToArray lists entries from oldest to newest, so reversing the index puts the newest
            // entry, arr[15], on label 0.
            g_uiLabels[i].text = arr[15 - i];
        }

        GameObject.DontDestroyOnLoad(GameObject.Find("DebugLog UI Root (2D)"));
    }

    public static void Append(string text)
    {
        // Logging is silently skipped in scenes without the debug UI root.
        if (GameObject.Find("DebugLog UI Root (2D)") == null)
        {
            return;
        }

        stringQueue.Dequeue(); // get rid of the last line on the TOP
        // After Append("a"), label 0 shows the current time followed by ": a", and the oldest
        // line, at first the "<Label 15>" placeholder, is dropped.
        stringQueue.Enqueue(System.DateTime.Now.ToString("HH:mm:ss") + ": " + text); // add this line at the END

        // update screen label
        var arr = stringQueue.ToArray(); // will return stuff in queue order
        for (var i = 0; i < 16; i++)
        {
            g_uiLabels[i].text = arr[15 - i];
        }
    }
}
