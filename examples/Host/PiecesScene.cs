// Host scene `pieces` (job 21): touch pieces on a board seen from the front (see Proto.MainCamera for
// the screen mapping). The hammer (layer 8) is claimed by a touch on it moving down
// (fGetTouchPick), dragged down and sprung back (fITweenMoveBy), then checked for a finger still on it
// (fGetTouchRelease); a touch ending on it switches its material. The cube (layer 9) is claimed by
// any touch (fCubeWaiting), follows it down to the floor where it presses input slot currIndex and
// sparkles (fCubeFollowing), finds the gem under it (fIsIntersectingByTag) and stops sparkling when
// back (fEnableParticleSystem). The four keys (layer 10) swap places under two touches
// (fSwapDetection) and switch material when a touch ends on one at rest (fSwitchDetection).
// bGlobalVariables clears the finger table the pick actions share.
using System.IO;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;

public class PiecesScene : Scene
{
    /// <summary>
    /// Each piece gets its own layer, and each FSM's layerMask is built from that same constant
    /// with Proto.Layers. A touch on one kind of piece therefore never hits the others' colliders.
    /// </summary>
    const int HammerLayer = 8, CubeLayer = 9, KeyLayer = 10;

    /// <summary>
    /// The same two instances go to every action as _warm and _cool. Dump prints the
    /// sharedMaterial's name, so the output shows "Warm" or "Cool".
    /// </summary>
    Material warm, cool;
    GameObject hammer, cube, gem;
    GameObject[] keys = new GameObject[4];
    PlayMakerFSM hammerFsm, boardFsm;
    ParticleSystem sparkles;
    /// <summary>
    /// All three sources share one clip and go as switchSoundEffects to the hammer and cube pick
    /// actions. Dump lists the ones that are playing.
    /// </summary>
    AudioSource[] sounds = new AudioSource[3];

    public override void Build()
    {
        // Creates the orthographic camera that the script's pixel coordinates depend on: world (x,
        // y) is at pixel (640 + 72x, 360 + 72y). The returned Camera is not stored.
        Proto.MainCamera();
        warm = Proto.Material("Warm");
        cool = Proto.Material("Cool");
        // Resources.Load returns a plain Object, so it is cast here; the loop gives this one clip
        // to all three sources.
        AudioClip click = (AudioClip)Resources.Load("Songs/Silence");
        for (int i = 0; i < 3; i++)
        {
            sounds[i] = Proto.Make("Switch Sound " + (i + 1), null, 0, 0).AddComponent<AudioSource>();
            sounds[i].clip = click;
        }

        GameObject board = Proto.Make("Board", null, 0, 0);
        // The board carries both the finger-table reset and, further down, the key FSM.
        board.AddComponent<bGlobalVariables>();

        // At (-5, 1.5) the hammer sits at pixel (640 - 360, 360 + 108) = (280, 468), the point a
        // script touches to pick it.
        hammer = Proto.Box("Hammer", new Vector3(-5, 1.5f, 0), Vector3.one, HammerLayer);
        hammer.renderer.sharedMaterial = warm;
        hammerFsm = hammer.AddComponent<PlayMakerFSM>();
        Fsm hf = hammerFsm.Fsm;
        // Dump reads this variable back by this exact name.
        hf.AddVariable("touchIndex", new FsmInt());
        hf.AddState("Idle", new fGetTouchPick
        {
            rayHitEvent = new FsmEvent("PICK"), _warm = warm, _cool = cool, switchSoundEffects = sounds,
            layerMask = Proto.Layers(HammerLayer), invertMask = new FsmBool(), distance = 100, everyFrame = true,
        });
        // The destination is 1.5 units below the start, a drag of 108 pixels down.
        hf.AddState("Drag", new fITweenMoveBy
        {
            gameObject = new FsmOwnerDefault(), finishedEvent = new FsmEvent("DONE"),
            layerMask = Proto.Layers(HammerLayer), invertMask = new FsmBool(), distance = 100,
            destination = new Vector3(-5, 0, 0),
        });
        hf.AddState("Release", new fGetTouchRelease
        {
            gameObject = new FsmOwnerDefault(), rayHitEvent = new FsmEvent("HIT"), rayNotHitEvent = new FsmEvent("MISS"),
            layerMask = Proto.Layers(HammerLayer), invertMask = new FsmBool(), distance = 100,
        });
        hf.AddTransition("Idle", "PICK", "Drag");
        hf.AddTransition("Drag", "DONE", "Release");
        // Both release outcomes go back to Idle, so the hammer can be picked again whether or not
        // a finger was still on it.
        hf.AddTransition("Release", "MISS", "Idle");
        hf.AddTransition("Release", "HIT", "Idle");

        // The cube's centre is at pixel (640, 432).
        cube = Proto.Box("Cube", new Vector3(0, 1, 0), Vector3.one, CubeLayer);
        cube.renderer.sharedMaterial = warm;
        sparkles = cube.AddComponent<ParticleSystem>();
        // The tag must equal the gameObjTag given to fIsIntersectingByTag below.
        gem = Proto.Make("Gem", null, 0, 0);
        gem.tag = "gem";
        // The cube's FSM is the scene's Fsm, so the script's `event` and `set` commands act on the
        // cube, not on the hammer or the board.
        Fsm = cube.AddComponent<PlayMakerFSM>();
        Fsm cf = Fsm.Fsm;
        cf.AddVariable("fingerIndex", new FsmInt());
        cf.AddVariable("currIndex", new FsmInt());
        // The reference is kept so it can be passed as storeResult, which makes it the same
        // FsmBool that Dump reads through GetVariable.
        FsmBool onGem = cf.AddVariable("onGem", new FsmBool());
        cf.AddState("Waiting", new fCubeWaiting
        {
            rayHitEvent = new FsmEvent("PICK"), _warm = warm, _cool = cool, switchSoundEffects = sounds,
            layerMask = Proto.Layers(CubeLayer), invertMask = new FsmBool(), distance = 100, everyFrame = true,
            particleSystem = sparkles, wantEnable = false,
        });
        // Both actions are in one state, so following and the gem check run side by side.
        cf.AddState("Following",
            new fCubeFollowing
            {
                gameObject = new FsmOwnerDefault(), finishedEvent = new FsmEvent("DONE"),
                layerMask = Proto.Layers(CubeLayer), invertMask = new FsmBool(), distance = 100,
                particleSystem = sparkles, wantEnable = true,
            },
            new fIsIntersectingByTag
            {
                gameObject = new FsmOwnerDefault(), triggerEvent = new FsmEvent("ON_GEM"), triggerNotEvent = new FsmEvent("OFF_GEM"),
                storeResult = onGem, gameObjTag = "gem",
            });
        cf.AddState("Rest", new fEnableParticleSystem { particleSystem = sparkles, wantEnable = false });
        cf.AddTransition("Waiting", "PICK", "Following");
        cf.AddTransition("Following", "DONE", "Rest");
        // ON_GEM and OFF_GEM have no transitions, so the gem result is seen only through onGem.
        cf.AddTransition("Rest", "FINISHED", "Waiting");

        for (int i = 0; i < 4; i++)
        {
            // x = 2.5 + 1.5i gives 2.5, 4, 5.5 and 7, which are pixels 820, 928, 1036 and 1144 at
            // y 432.
            keys[i] = Proto.Box("Key" + (i + 1), new Vector3(2.5f + 1.5f * i, 1, 0), Vector3.one, KeyLayer);
            keys[i].renderer.sharedMaterial = warm;
        }
        boardFsm = board.AddComponent<PlayMakerFSM>();
        // The board has a single state and no transitions, so both detectors keep running
        // together.
        boardFsm.Fsm.AddState("Watch",
            new fSwapDetection
            {
                key1 = keys[0], key2 = keys[1], key3 = keys[2], key4 = keys[3],
                layerMask = Proto.Layers(KeyLayer), invertMask = new FsmBool(),
            },
            new fSwitchDetection { _warm = warm, _cool = cool, layerMask = Proto.Layers(KeyLayer), invertMask = new FsmBool() });
    }

    public override void Dump(TextWriter w)
    {
        w.WriteLine("hammer: state " + hammerFsm.Fsm.ActiveStateName + ", at " + Proto.V(hammer.transform.position)
            + ", " + Proto.Name(hammer.renderer.sharedMaterial) + ", touchIndex " + hammerFsm.Fsm.GetFsmInt("touchIndex").Value);
        // currIndex chooses which GlobalData.g_input slot is printed.
        int slot = Fsm.Fsm.GetFsmInt("currIndex").Value;
        w.WriteLine("cube: state " + Fsm.Fsm.ActiveStateName + ", at " + Proto.V(cube.transform.position)
            + ", fingerIndex " + Fsm.Fsm.GetFsmInt("fingerIndex").Value + ", input[" + slot + "] " + GlobalData.g_input[slot]
            + ", on gem " + ((FsmBool)Fsm.Fsm.GetVariable("onGem")).Value
            + ", sparkles " + (sparkles.isPlaying ? "playing" : "stopped") + " (emission " + sparkles.enableEmission + ")");
        string line = "keys:";
        foreach (GameObject key in keys)
            line += " " + key.name + " x " + Proto.F(key.transform.position.x) + " " + Proto.Name(key.renderer.sharedMaterial) + ",";
        // Each key ends with a comma, and the last one is trimmed off.
        w.WriteLine(line.TrimEnd(','));
        string claimed = "";
        // The table is static and shared by all the pick actions; it prints the index of each
        // finger marked true.
        for (int i = 0; i < bGlobalVariables.fingerIndexTable.Length; i++)
            if (bGlobalVariables.fingerIndexTable[i])
                claimed += " " + i;
        string playing = "";
        foreach (AudioSource s in sounds)
            if (s.isPlaying)
                playing += " " + s.name;
        w.WriteLine("fingers claimed:" + (claimed.Length == 0 ? " none" : claimed) + ", switch sounds playing:" + (playing.Length == 0 ? " none" : playing));
    }
}
