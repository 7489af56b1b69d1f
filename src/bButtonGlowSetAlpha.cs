/*
 * Each frame, drives a glow material's alpha from a button sprite's alpha.
 */
using UnityEngine;

public class bButtonGlowSetAlpha : MonoBehaviour
{
    public UISprite buttonSprite;
    public float alphaMultipier = 1.5f;
    public float alphaAdder = -0.5f;
    private Color m_myColor = new Color();

    void Start()
    {
        m_myColor = renderer.material.GetColor("_TintColor");
    }

    void Update()
    {
        // With the defaults, sprite alpha 1 gives 0.75, 0.5 gives 0, and anything lower gives a
        // negative value.
        m_myColor.a = (buttonSprite.alpha + alphaAdder) * alphaMultipier;
        renderer.material.SetColor("_TintColor", m_myColor);
    }
}
