// Host scene `misc` (job 26): the small behaviours side by side. The logo's FSM waits (a key or touch
// skips to the next scene: fFinishAfterTimeElapsed), fades its GUITexture (fFadeGUITexture) and polls
// for the game start (fPollingForStartGame). Around it: scrolling and pinching materials
// (AnimatedUVs, PinchExample), a sprite flying to a target (LinearMove), the particle container lookup
// (FlyParticleToTarget), the flock target under the first touch (bSetFlockTarget), an orbiter
// (bRotateAroundTarget), a note moving to its goal (bMoveNoteTest), the disco ball spun by mouse drags
// in the main menu with its album projector (bDiscoBallSpinner, bAlbumProjectorAlignZAxis), the pulsing
// disco cube (bDiscoCubeScript), blinking children
// (bToggleChildrenActive), sparks that stop when their parent's particles are not playing
// (bCheckParentDead), the shader model and gyroscope labels (bCheckShaderModel, bPrintGyroscope),
// gravity from the gyroscope (bNGUILabelPrintGyroGravity), the lane layers of seven panels
// (bSetPanelLayers) and the frame rate setting (bSetTargetFrameRate).
using System.IO;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using Schemata;
using UnityEngine;

public class MiscScene : Scene
{
    GameObject logo, scroller, pinch, mover, flock, orbiter, note, discoBall, projector, discoCube, blinker, sparks;
    FlyParticleToTarget flyer;
    GUIText shaderInfo;
    UILabel gyroLabel;
    UIPanel[] panels = new UIPanel[7];

    public override void Build()
    {
        Camera camera = Proto.MainCamera();

        logo = Proto.Make("Logo", null, 0, 0);
        logo.AddComponent<GUITexture>().color = new Color(1, 1, 1, 1);
        Fsm = logo.AddComponent<PlayMakerFSM>();
        Fsm.Fsm.AddState("Wait", new fFinishAfterTimeElapsed { nextSceneName = "MainMenu", _triggerTime = 2 });
        Fsm.Fsm.AddState("Fade", new fFadeGUITexture { gameObject = new FsmOwnerDefault(), _exitTime = 1, _changeInAlphaPerSec = -1 });
        Fsm.Fsm.AddState("Poll", new fPollingForStartGame { gameObject = new FsmOwnerDefault() });
        Fsm.Fsm.AddState("Started");
        Fsm.Fsm.AddTransition("Wait", "FINISHED", "Fade");
        Fsm.Fsm.AddTransition("Fade", "FINISHED", "Poll");
        Fsm.Fsm.AddTransition("Poll", "FINISHED", "Started");

        scroller = Proto.Make("Scroller", null, -6, 3);
        scroller.AddComponent<Renderer>();
        AnimatedUVs uvs = scroller.AddComponent<AnimatedUVs>();
        uvs.obj = scroller;
        uvs.uvAnimationRate = new Vector2(-0.75f, 0);
        pinch = Proto.Make("Pinch", null, -4, 3);
        pinch.AddComponent<Renderer>();
        pinch.AddComponent<PinchExample>();

        GameObject container = Proto.Make("particle container", null, 0, 0);
        container.AddComponent<AllocatedParticles>().ArrayOfParticles =
            new GameObject[] { Proto.Make("Particle1", container.transform, 0, 0), Proto.Make("Particle2", container.transform, 0, 0) };
        flyer = Proto.Make("Flyer", null, 0, 0).AddComponent<FlyParticleToTarget>();

        GameObject goal = Proto.Make("MoveTarget", null, 4, 2);
        mover = Proto.Make("Mover", null, 0, 2);
        mover.AddComponent<Renderer>();
        LinearMove move = mover.AddComponent<LinearMove>();
        move.target = goal.transform;
        move.maxScale = 2;
        // Nothing in the game calls Restart; the scene starts the flight once.
        move.Restart();

        flock = Proto.Make("FlockTarget", null, 0, 0);
        flock.AddComponent<bSetFlockTarget>().camera = camera;

        GameObject pivot = Proto.Make("Pivot", null, 0, 0, 5);
        orbiter = Proto.Make("Orbiter", null, 0, 0);
        bRotateAroundTarget orbit = orbiter.AddComponent<bRotateAroundTarget>();
        orbit.target = pivot;
        orbit.rotateSpeed = 90;
        orbit.rotationAxis = Vector3.up;

        GameObject noteGoal = Proto.Make("NoteGoal", null, 0, -3, 20);
        note = Proto.Make("Note", null, 0, -3);
        note.AddComponent<bMoveNoteTest>()._target = noteGoal.transform;

        // The disco ball spins only in the main menu.
        GlobalData.g_CurrScene = SCENE.e_MAIN;
        discoBall = Proto.Make("DiscoBall", null, 6, 0);
        discoBall.AddComponent<BoxCollider>();
        discoBall.AddComponent<Rigidbody>().useGravity = false;
        discoBall.AddComponent<bDiscoBallSpinner>();
        projector = Proto.Make("AlbumProjector", discoBall.transform, 0, 0);
        projector.AddComponent<Projector>();
        projector.AddComponent<bAlbumProjectorAlignZAxis>();

        discoCube = Proto.Make("DiscoCube", null, 6, -3);
        discoCube.AddComponent<bDiscoCubeScript>();

        blinker = Proto.Make("Blinker", null, -6, -3);
        blinker.AddComponent<bToggleChildrenActive>();
        Proto.Make("BlinkA", blinker.transform, 0, 0);
        Proto.Make("BlinkB", blinker.transform, 0, 0).SetActive(false);

        // The fireworks are not playing; their sparks were started on their own.
        GameObject fireworks = Proto.Make("Fireworks", null, -3, -3);
        fireworks.AddComponent<ParticleSystem>();
        sparks = Proto.Make("Sparks", fireworks.transform, 0, 0);
        sparks.AddComponent<ParticleSystem>().Play();
        sparks.AddComponent<bCheckParentDead>();

        shaderInfo = Proto.Make("ShaderInfo", null, 0, 0).AddComponent<GUIText>();
        shaderInfo.gameObject.AddComponent<bCheckShaderModel>();
        Input.gyro.enabled = true;
        gyroLabel = Proto.Make("GyroLabel", null, 0, 0).AddComponent<UILabel>();
        gyroLabel.gameObject.AddComponent<bPrintGyroscope>();
        GameObject gravityLabel = Proto.Make("GravityLabel", null, 0, 0);
        gravityLabel.AddComponent<UILabel>();
        gravityLabel.AddComponent<bNGUILabelPrintGyroGravity>().bias = new Vector3(0, -9.81f, 0);

        GameObject lanes = Proto.Make("Lanes", null, 0, 0);
        for (int i = 0; i < 7; i++)
            panels[i] = Proto.Make("LanePanel" + (i + 1), lanes.transform, 0, 0).AddComponent<UIPanel>();
        lanes.AddComponent<bSetPanelLayers>().panels = panels;

        // As a settings button would: ask for 30 frames a second.
        Proto.Make("FrameRate", null, 0, 0).AddComponent<bSetTargetFrameRate>().Set(30);
    }

    public override void Dump(TextWriter w)
    {
        w.WriteLine("logo: state " + Fsm.Fsm.ActiveStateName + ", alpha " + Proto.F(logo.GetComponent<GUITexture>().color.a)
            + ", level asked for " + (Application.requestedLevel ?? "none"));
        w.WriteLine("scroller offset " + Proto.V(scroller.renderer.sharedMaterial.GetTextureOffset("_MainTex"))
            + ", pinch time " + Proto.F(pinch.renderer.material.GetFloat("time")));
        w.WriteLine("mover: active " + mover.activeSelf + ", at " + Proto.V(mover.transform.position) + ", scale " + Proto.F(mover.transform.localScale.x)
            + "; flyer's particle container " + Proto.Name(flyer.alloctedParticles) + " (" + flyer.alloctedParticles.ArrayOfParticles.Length + " particles)");
        w.WriteLine("flock target at " + Proto.V(flock.transform.position) + ", orbiter at " + Proto.V(orbiter.transform.position)
            + " facing " + Proto.V(orbiter.transform.eulerAngles) + ", note at " + Proto.V(note.transform.position));
        w.WriteLine("disco ball: rotation " + Proto.V(discoBall.transform.eulerAngles) + ", spin " + Proto.V(discoBall.rigidbody.angularVelocity)
            + "; projector yaw " + Proto.F(projector.transform.localEulerAngles.y) + ", near clip " + Proto.F(projector.GetComponent<Projector>().nearClipPlane));
        string blink = "";
        for (int i = 0; i < blinker.transform.childCount; i++)
            blink += " " + blinker.transform.GetChild(i).name + (blinker.transform.GetChild(i).gameObject.activeSelf ? " on" : " off");
        w.WriteLine("disco cube scale " + Proto.F(discoCube.transform.localScale.x) + "; blinker:" + blink
            + "; sparks " + (sparks.particleSystem.isPlaying ? "playing" : "stopped"));
        w.WriteLine("shader info: " + shaderInfo.text + "; gyro label: " + gyroLabel.text + "; gravity " + Proto.V(Physics.gravity));
        string layers = "";
        foreach (UIPanel p in panels)
            layers += " " + p.gameObject.layer;
        w.WriteLine("lane panel layers:" + layers + "; target frame rate " + Application.targetFrameRate);
    }
}
