/*
 * Each frame, copies the shared input color onto the sprite while keeping the alpha the sprite had
 * at start.
 */
using UnityEngine;

public class bAssignUISpriteColorFromInput : MonoBehaviour
{
    private UISprite m_myUISprite = null;
    private float m_originalAlpha = 0.0f;

    void Start()
    {
        m_myUISprite = GetComponent<UISprite>();
        if (!m_myUISprite)
        {
            Debug.LogError("missing UISprite");
        }

        m_originalAlpha = m_myUISprite.color.a;
    }

    void Update()
    {
        m_myUISprite.color = GlobalData.g_colorFromInput;
        // The input color is written with alpha 1, so the alpha captured in Start is restored
        // afterwards.
        m_myUISprite.alpha = m_originalAlpha;
    }
}
