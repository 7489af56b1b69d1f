// Small replacement for PlayMaker: the component that owns and runs an Fsm. It enters the start state
// on Start, runs the active state's actions on Update and their OnGUI in the GUI pass.
using HutongGames.PlayMaker;
using UnityEngine;

public class PlayMakerFSM : MonoBehaviour
{
    readonly Fsm fsm;

    public PlayMakerFSM()
    {
        fsm = new Fsm(this);
    }

    public Fsm Fsm
    {
        get { return fsm; }
    }

    void Start()
    {
        fsm.Start();
    }

    void Update()
    {
        fsm.Update();
    }

    void OnGUI()
    {
        fsm.OnGUI();
    }
}
