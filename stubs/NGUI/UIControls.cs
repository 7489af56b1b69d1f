// Small replacement for NGUI: UIPanel, UIToggle, UISlider, UIButton and UICamera, keeping the values the game
// reads and writes. UIButton tints its widget through the object's TweenColor when it gets OnPress. UICamera
// turns mouse and touch presses on colliders into OnPress, OnDrag and OnClick messages.
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : MonoBehaviour
{
}

public class UIToggle : MonoBehaviour
{
    // Run when the value changes (the scene wires its listeners here).
    public List<EventDelegate> onChange = new List<EventDelegate>();

    private bool mValue;

    public bool value
    {
        get { return mValue; }
        set
        {
            if (mValue == value)
            {
                return;
            }
            mValue = value;
            EventDelegate.Execute(onChange);
        }
    }

    // A click flips the value.
    void OnClick()
    {
        value = !value;
    }
}

public class UISlider : MonoBehaviour
{
    private float mValue = 1f;

    // Position of the thumb, between 0 and 1.
    public float value
    {
        get { return mValue; }
        set { mValue = Mathf.Clamp01(value); }
    }

    // Pressing or dragging puts the thumb under the pointer, along the width of the slider's box collider.
    void OnPress(bool isDown)
    {
        if (isDown)
        {
            MoveTo(UICamera.lastTouchPosition);
        }
    }

    void OnDrag(Vector2 delta)
    {
        MoveTo(UICamera.lastTouchPosition);
    }

    private void MoveTo(Vector2 screen)
    {
        BoxCollider box = GetComponent<BoxCollider>();
        if (box == null || UICamera.currentCamera == null)
        {
            return;
        }
        Bounds b = box.bounds;
        float x = UICamera.currentCamera.ScreenToWorldPoint(screen).x;
        value = b.size.x > 0f ? (x - b.min.x) / b.size.x : 0f;
    }
}

public class UIButton : MonoBehaviour
{
    private const float TintDuration = 0.2f;

    public Color pressed = new Color(0.7f, 0.7f, 0.7f, 1f);

    // Run when the button is clicked (the scene wires its listeners here).
    public List<EventDelegate> onClick = new List<EventDelegate>();

    private Color mDefaultColor = Color.white;
    private bool mHasDefault;

    // The widget's resting colour: taken from the widget at Start unless set before.
    public Color defaultColor
    {
        get { return mDefaultColor; }
        set
        {
            mDefaultColor = value;
            mHasDefault = true;
        }
    }

    void Start()
    {
        UIWidget w = GetComponent<UIWidget>();
        if (!mHasDefault && w != null)
        {
            defaultColor = w.color;
        }
    }

    // Tints the widget towards the pressed colour, or back to the default one, with the object's TweenColor.
    void OnPress(bool isDown)
    {
        UIWidget w = GetComponent<UIWidget>();
        if (!enabled || w == null)
        {
            return;
        }
        TweenColor tc = GetComponent<TweenColor>();
        if (tc == null)
        {
            tc = gameObject.AddComponent<TweenColor>();
        }
        tc.from = w.color;
        tc.to = isDown ? pressed : defaultColor;
        tc.duration = TintDuration;
        tc.PlayForward();
        tc.ResetToBeginning();
    }

    void OnClick()
    {
        if (enabled)
        {
            EventDelegate.Execute(onClick);
        }
    }
}

public class UICamera : MonoBehaviour
{
    // True while a text field has the keyboard; the game has no text field, so it stays false.
    public static bool inputHasFocus;

    // The camera of the UI that handles input: the first UICamera's camera.
    public static Camera currentCamera;

    // Screen position of the latest press, drag or release.
    public static Vector2 lastTouchPosition;

    // The object each pointer (the mouse is -1, a touch its finger id) pressed, and where the pointer was.
    private readonly Dictionary<int, GameObject> mPressed = new Dictionary<int, GameObject>();
    private readonly Dictionary<int, Vector2> mLast = new Dictionary<int, Vector2>();

    void Awake()
    {
        if (currentCamera == null)
        {
            currentCamera = GetComponent<Camera>();
        }
    }

    void Update()
    {
        Pointer(-1, Input.GetMouseButtonDown(0), Input.GetMouseButton(0), Input.GetMouseButtonUp(0), Input.mousePosition);
        foreach (Touch t in Input.touches)
        {
            bool ended = t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled;
            Pointer(t.fingerId, t.phase == TouchPhase.Began, !ended, ended, t.position);
        }
    }

    // A pointer going down sends OnPress(true) to the object under it; moving while held sends it OnDrag(delta);
    // going up sends it OnPress(false), then OnClick when the pointer is still over it.
    private void Pointer(int id, bool down, bool held, bool up, Vector2 position)
    {
        GameObject pressed;
        mPressed.TryGetValue(id, out pressed);
        if (down || pressed != null)
        {
            lastTouchPosition = position;
        }
        if (down)
        {
            pressed = Hit(position);
            if (pressed != null)
            {
                mPressed[id] = pressed;
                mLast[id] = position;
                pressed.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
            }
        }
        else if (held && pressed != null && position != mLast[id])
        {
            Vector2 delta = position - mLast[id];
            mLast[id] = position;
            pressed.SendMessage("OnDrag", delta, SendMessageOptions.DontRequireReceiver);
        }
        if (up && pressed != null)
        {
            mPressed.Remove(id);
            pressed.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
            if (Hit(position) == pressed)
            {
                pressed.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    // The object under a screen point: the first 3D collider along this camera's ray, else the enabled 2D circle
    // holding the point whose centre is nearest to it.
    private GameObject Hit(Vector2 screen)
    {
        Camera cam = GetComponent<Camera>();
        RaycastHit hit;
        if (Physics.Raycast(cam.ScreenPointToRay(screen), out hit, Mathf.Infinity))
        {
            return hit.collider.gameObject;
        }
        Vector2 p = cam.ScreenToWorldPoint(screen);
        GameObject best = null;
        float bestDistance = float.MaxValue;
        foreach (CircleCollider2D c in Physics2D.EnabledCircles())
        {
            float d = (c.WorldCenter - p).sqrMagnitude;
            if (d <= c.WorldRadius * c.WorldRadius && d < bestDistance)
            {
                best = c.gameObject;
                bestDistance = d;
            }
        }
        return best;
    }
}
