/*
 * Activates every descendant boid at start, then each frame eases every boid's tint RGB toward the
 * shared input color.
 */
using UnityEngine;

public class bBoidSetColor : MonoBehaviour
{
    Transform[] m_myChildrenBoids = null;
    public float colorTweenScale = 1.0f;
    Color m_currentColor = new Color();
    Color m_finalColor = new Color();

    void Start()
    {
        // Passing true includes inactive descendants, so hidden boids are found and switched on.
        m_myChildrenBoids = gameObject.GetComponentsInChildren<Transform>(true);
        if (m_myChildrenBoids == null)
        {
            Debug.LogError("missing sprite renderers in child boids");
        }

        // the first element in the list is this object itself
        for (var i = 1; i < m_myChildrenBoids.Length; i++)
        {
            m_myChildrenBoids[i].gameObject.SetActive(true);
        }
    }

    void Update()
    {
        // Starting at 1 skips this object itself. Each descendant must have a renderer.
        for (var i = 1; i < m_myChildrenBoids.Length; i++)
        {
            m_currentColor = m_myChildrenBoids[i].renderer.material.GetColor("_TintColor");
            m_finalColor = m_currentColor;
            // Each channel moves a fraction colorTweenScale × dt of its remaining gap, so the
            // color approaches the target exponentially. For example, a gap of 1 with a dt of
            // 0.016 closes by 0.016 this frame.
            m_finalColor.r += (GlobalData.g_colorFromInput.r - m_currentColor.r) * colorTweenScale * Time.smoothDeltaTime;
            m_finalColor.g += (GlobalData.g_colorFromInput.g - m_currentColor.g) * colorTweenScale * Time.smoothDeltaTime;
            // Alpha is left unchanged.
            m_finalColor.b += (GlobalData.g_colorFromInput.b - m_currentColor.b) * colorTweenScale * Time.smoothDeltaTime;
            m_myChildrenBoids[i].renderer.material.SetColor("_TintColor", m_finalColor);
        }
    }
}
