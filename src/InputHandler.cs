/*
 * Reads the Z, X, C and V keys into a four-entry table each time Update is called. testRotation
 * returns an entry from that table. Both swipe checks always return false.
 */
using UnityEngine;

public static class InputHandler 
{
    public static bool[] g_gameplayInputTruthTable = new bool[4];

    public static bool testRotation (int index) 
    {
        return InputHandler.g_gameplayInputTruthTable [index];
    }

    public static bool isSwipeUp () 
    {
        return false;
    }

    public static bool isSwipeDown () {
        return false;
    }

    public static void Update () 
    {
        // Entry order is fixed: 0 to 3 follow Z, X, C, V, and testRotation indexes into the same
        // order.
        InputHandler.g_gameplayInputTruthTable [0]  = Input.GetKey (KeyCode.Z);
        InputHandler.g_gameplayInputTruthTable [1]  = Input.GetKey (KeyCode.X);
        InputHandler.g_gameplayInputTruthTable [2]  = Input.GetKey (KeyCode.C);
        InputHandler.g_gameplayInputTruthTable [3]  = Input.GetKey (KeyCode.V);
    }
}
