/*
 * Fades a sprite from invisible up to targetAlpha once the game starts, and back out once the game
 * finishes.
 */
using UnityEngine;

public class bBeamBaseFadeIn : MonoBehaviour
{
    private UISprite m_myUISprite;
    public float fadeInFactor = 0.1f;
    public float fadeOutFactor = 0.5f;
    public float targetAlpha = 64.0f / 255.0f;

    void Start()
    {
        m_myUISprite = GetComponent<UISprite>();
        if (!m_myUISprite)
        {
            Debug.LogError("missing UISprite");
        }

        m_myUISprite.alpha = 0;
    }

    void Update()
    {
        // The finished state is checked first, so it overrides the fade-in even while the start
        // flag is still set.
        if (GlobalData.g_gameFinished)
        {
            if (m_myUISprite.alpha > 0)
                m_myUISprite.alpha -= fadeOutFactor * Time.deltaTime;
        }
        else if (GlobalData.g_gameStart && m_myUISprite.alpha < targetAlpha)
            m_myUISprite.alpha += fadeInFactor * Time.deltaTime;
    }
}
