/*
 * Fades a beam's tint alpha in while its lane is active and out while it is not.
 */
using UnityEngine;

public class bBeamAlphaFromLane : MonoBehaviour
{
    public int laneIndex = 0;
    public float maxAlpha = 0.3f;
    public float fadeInFactor = 1.0f;
    public float fadeOutFactor = 1.0f;
    private Color m_myColor = new Color();

    void Start()
    {
        m_myColor = renderer.material.GetColor("_TintColor");
    }

    void Update()
    {
        if (GlobalData.g_activeLanes[laneIndex])
            m_myColor.a += Time.smoothDeltaTime * fadeInFactor;
        else
            m_myColor.a -= Time.smoothDeltaTime * fadeOutFactor;

        // The clamp keeps the alpha within [0, maxAlpha] however long the lane stays in one state.
        m_myColor.a = Mathf.Clamp(m_myColor.a, 0.0f, maxAlpha);
        
        renderer.material.SetColor("_TintColor", m_myColor);
    }
}
