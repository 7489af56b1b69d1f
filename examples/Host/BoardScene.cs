// Host scene `board` (job 23): bDragObject's sliding board. Eight sockets tagged "socket", Socket1..4
// the bottom row and Socket5..8 the top row, and four buttons starting in the top row; a mouse drag
// that starts on a filled socket slides its button one cell into an empty neighbour. Screen mapping:
// see Proto.MainCamera (socket N's centre is listed by `dump`).
using System.IO;
using UnityEngine;

public class BoardScene : Scene
{
    GameObject[] sockets = new GameObject[8];
    GameObject[] buttons = new GameObject[4];

    public override void Build()
    {
        Proto.MainCamera();
        for (int i = 0; i < 8; i++)
        {
            // Cell centres 3 units apart: x -4.5, -1.5, 1.5, 4.5; y -1.5 (bottom) and 1.5 (top).
            Vector3 at = new Vector3(-4.5f + 3 * (i % 4), i < 4 ? -1.5f : 1.5f, 0);
            sockets[i] = Proto.Box("Socket" + (i + 1), at, new Vector3(2.8f, 2.8f, 0.2f));
            sockets[i].tag = "socket";
        }
        // The buttons have no collider: a press finds the socket, and the button inside it.
        for (int i = 0; i < 4; i++)
        {
            Vector3 at = sockets[4 + i].transform.position;
            buttons[i] = Proto.Make("Button" + (i + 1), null, at.x, at.y);
        }
        bDragObject board = Proto.Make("Board", null, 0, 0).AddComponent<bDragObject>();
        board._sockets = sockets;
        board._buttons = buttons;
    }

    public override void Dump(TextWriter w)
    {
        // Which button sits in each socket, top row first, and where every button is.
        for (int row = 1; row >= 0; row--)
        {
            string line = "";
            for (int i = row * 4; i < row * 4 + 4; i++)
            {
                string held = "-";
                foreach (GameObject b in buttons)
                    if (b.transform.position == sockets[i].transform.position)
                        held = b.name;
                line += sockets[i].name + " " + Proto.Pixel(sockets[i].transform.position) + ": " + held + "   ";
            }
            w.WriteLine(line.TrimEnd());
        }
        string moving = "";
        foreach (GameObject b in buttons)
        {
            bool seated = false;
            foreach (GameObject s in sockets)
                seated |= b.transform.position == s.transform.position;
            if (!seated)
                moving += " " + b.name + " at " + Proto.V(b.transform.position);
        }
        if (moving.Length > 0)
            w.WriteLine("between sockets:" + moving);
    }
}
