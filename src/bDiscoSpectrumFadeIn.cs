/*
 * Waits initialDelay seconds, then raises a material color's alpha at fadeInSpeed per second for
 * lifeTime seconds. It then snaps the alpha to targetFinalAlpha and disables itself.
 */
using UnityEngine;

public class bDiscoSpectrumFadeIn : MonoBehaviour
{
    public string shaderColorName = "_TintColor";
    public float initialAlpha;
    public float fadeInSpeed = 0.5f;
    public float lifeTime = 1.0f;
    public float initialDelay = 1.0f;
    public float targetFinalAlpha;

    private Color m_myTempColor = new Color();
    private float delayTimer = 0;
    private float selfDisableTimer = 0;

    /// <summary>
    /// Public so the fade can be re-armed. It resets both timers and the starting alpha, which
    /// re-enabling the component alone does not reset.
    /// </summary>
    public void MyInit()
    {
        delayTimer = 0.0f;
        selfDisableTimer = 0.0f;
        m_myTempColor = renderer.material.GetColor(shaderColorName);
        m_myTempColor.a = initialAlpha;
        renderer.material.SetColor(shaderColorName, m_myTempColor);
    }

    void Start()
    {
        MyInit();
    }

	void Update () 
	{
        delayTimer += Time.deltaTime;

        if (delayTimer < initialDelay)
        {
            return;
        }

        // The lifetime clock only starts counting after the delay has passed.
        selfDisableTimer += Time.deltaTime;
        if (selfDisableTimer > lifeTime)
        {
            // The timers are zeroed before disabling, but the color stays at targetFinalAlpha
            // until MyInit runs again.
            delayTimer = 0.0f;
            selfDisableTimer = 0.0f;
            m_myTempColor.a = targetFinalAlpha;
            renderer.material.SetColor(shaderColorName, m_myTempColor);
            enabled = false;
            return;
        }

		// With an initial alpha of 0, a speed of 0.5 and a lifetime of 1, the alpha reaches about
		// 0.5 and then snaps to the target.
		m_myTempColor.a += fadeInSpeed * Time.deltaTime;
        renderer.material.SetColor(shaderColorName, m_myTempColor);
	}
}
