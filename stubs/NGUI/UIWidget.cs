// Small replacement for NGUI: the widgets (UIWidget, UISprite, UILabel, UITexture). They keep what the game
// sets on them (colour and alpha, size, pivot, sprite name, fill, text and label colours); nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public enum Pivot
    {
        Center,
    }

    public Pivot pivot = Pivot.Center;
    public int width = 100;

    public Color color = Color.white;

    // The alpha is the colour's alpha.
    public float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }

    // Asks for a redraw; with no renderer there is nothing to rebuild.
    public void MarkAsChanged()
    {
    }

    // Puts the widget on whole pixels: its local position is rounded (the UI is laid out in pixels).
    public void MakePixelPerfect()
    {
        Vector3 p = transform.localPosition;
        transform.localPosition = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), Mathf.Round(p.z));
    }
}

public class UISprite : UIWidget
{
    public string spriteName = "";

    private float mFillAmount = 1f;

    // Share of the sprite that is shown, kept between 0 and 1.
    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = Mathf.Clamp01(value); }
    }
}

public class UILabel : UIWidget
{
    public string text = "";
    public Color effectColor = Color.black;
    public Color gradientTop = Color.white;
    public Color gradientBottom = new Color(0.7f, 0.7f, 0.7f, 1f);
}

public class UITexture : UIWidget
{
}
