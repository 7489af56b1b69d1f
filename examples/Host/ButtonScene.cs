// Host scene `button` (job 22): the slide button. A touch on the button picks it (fButtonPick); it
// slides down to the Destination marker (fButtonMove), waits for the touch to end (fButtonRelease) and
// slides back to the Origin marker (fButtonReturn). A mouse click on the dial's box turns the dial a
// quarter turn about x (fButtonMotion). Screen mapping: see Proto.MainCamera.
using System.IO;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;

public class ButtonScene : Scene
{
    GameObject button, dial;

    public override void Build()
    {
        Proto.MainCamera();
        GameObject origin = Proto.Make("Origin", null, -3, 2);
        GameObject destination = Proto.Make("Destination", null, -3, -2);
        button = Proto.Box("SlideButton", origin.transform.position, new Vector3(2, 1, 0.2f));

        Fsm = button.AddComponent<PlayMakerFSM>();
        Fsm f = Fsm.Fsm;
        FsmBool isPicked = f.AddVariable("isPicked", new FsmBool());
        FsmInt touchIndex = f.AddVariable("touchIndex", new FsmInt());
        FsmFloat touchX = f.AddVariable("touchX", new FsmFloat());
        FsmFloat touchY = f.AddVariable("touchY", new FsmFloat());
        FsmBool collision = f.AddVariable("collision", new FsmBool());
        f.AddState("Pick", new fButtonPick
        {
            gameObject = new FsmOwnerDefault(), isPicked = isPicked, touchIndex = touchIndex,
            pickEvent = new FsmEvent("PICK"), touchX = touchX, touchY = touchY,
        });
        f.AddState("Move", new fButtonMove
        {
            gameObject = new FsmOwnerDefault(), moveEvent = new FsmEvent("MOVED"), releaseEvent = new FsmEvent("RELEASED"),
            touchIndex = touchIndex, destinationObject = destination,
        });
        f.AddState("Hold", new fButtonRelease
        {
            gameObject = new FsmOwnerDefault(), collision = collision, touchIndex = touchIndex, transit = new FsmEvent("RETURN"),
        });
        f.AddState("Return", new fButtonReturn
        {
            gameObject = new FsmOwnerDefault(), originObject = origin, transit = new FsmEvent("BACK"),
        });
        f.AddTransition("Pick", "PICK", "Move");
        f.AddTransition("Move", "MOVED", "Hold");
        f.AddTransition("Move", "RELEASED", "Return");
        f.AddTransition("Hold", "RETURN", "Return");
        f.AddTransition("Return", "BACK", "Pick");

        dial = Proto.Make("Dial", null, 4, 0);
        GameObject dialBox = Proto.Box("DialBox", new Vector3(4, 0, 0), new Vector3(2, 2, 2));
        dial.AddComponent<fButtonMotion>().mContainer = dialBox;
    }

    public override void Dump(TextWriter w)
    {
        Fsm f = Fsm.Fsm;
        w.WriteLine("button: state " + f.ActiveStateName + ", y " + Proto.F(button.transform.position.y)
            + ", isPicked " + ((FsmBool)f.GetVariable("isPicked")).Value + ", touchIndex " + f.GetFsmInt("touchIndex").Value
            + ", touch at (" + Proto.F(((FsmFloat)f.GetVariable("touchX")).Value) + ", " + Proto.F(((FsmFloat)f.GetVariable("touchY")).Value) + ")");
        w.WriteLine("dial: rotation " + Proto.V(dial.transform.eulerAngles));
    }
}
