// Host scene `hatguy` (job 24): the hat guy bits. The hat guy (tagged Player) and a rock fall under
// gravity through a column of trigger diamonds each; HatGuyDiamond lets only the Player collect one.
// The camera finds the Player by its tag and trails it (HatGuyCameraFollow). HatGuyTouchButton reads
// touches on the right half of the screen (x > 640 on the 1280 px screen).
using System.IO;
using UnityEngine;

public class HatGuyScene : Scene
{
    GameObject player, rock, cam;
    GameObject[] diamonds = new GameObject[3];
    HatGuyTouchButton button;

    public override void Build()
    {
        // Engine.Reset leaves gravity as the misc scene's gyro label may have set it.
        Physics.gravity = new Vector3(0, -9.81f, 0);

        player = Proto.Make("HatGuy", null, 0, 0);
        player.tag = "Player";
        player.AddComponent<BoxCollider>();
        player.AddComponent<Rigidbody>();
        rock = Proto.Make("Rock", null, 3, 0);
        rock.AddComponent<BoxCollider>();
        rock.AddComponent<Rigidbody>();

        // Two diamonds under the hat guy, one under the rock.
        float[] x = { 0, 0, 3 }, y = { -2, -5, -3.5f };
        for (int i = 0; i < 3; i++)
        {
            diamonds[i] = Proto.Make("Diamond" + (i + 1), null, x[i], y[i]);
            diamonds[i].AddComponent<BoxCollider>().isTrigger = true;
            diamonds[i].AddComponent<HatGuyDiamond>();
        }

        cam = Proto.Make("Main Camera", null, 0, 1, -10);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.AddComponent<HatGuyCameraFollow>();

        button = Proto.Make("TouchButton", null, 0, 0).AddComponent<HatGuyTouchButton>();
    }

    public override void Dump(TextWriter w)
    {
        w.WriteLine("hat guy at " + Proto.V(player.transform.position) + ", rock at " + Proto.V(rock.transform.position)
            + ", camera at " + Proto.V(cam.transform.position));
        string left = "";
        foreach (GameObject d in diamonds)
            left += " " + (d == null ? "(collected)" : d.name);
        w.WriteLine("diamonds:" + left);
        w.WriteLine("touch button: isButtonDown " + button.isButtonDown + ", isPressed " + button.isPressed);
    }
}
