// Small replacement for NGUI: UIPanel, UIToggle, UISlider, UIButton and UICamera, keeping the values the game
// reads and writes. UIButton tints its widget through the object's TweenColor when it gets OnPress.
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
}

public class UIButton : MonoBehaviour
{
    private const float TintDuration = 0.2f;

    public Color pressed = new Color(0.7f, 0.7f, 0.7f, 1f);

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
        tc.style = UITweener.Style.Once;
        tc.PlayForward();
        tc.ResetToBeginning();
    }
}

public class UICamera : MonoBehaviour
{
    // True while a text field has the keyboard; the game has no text field, so only the host sets it.
    public static bool inputHasFocus;

    // The camera of the UI that handles input: the first UICamera's camera unless the host sets another.
    public static Camera currentCamera;

    void Awake()
    {
        if (currentCamera == null)
        {
            currentCamera = GetComponent<Camera>();
        }
    }
}
