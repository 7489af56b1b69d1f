/*
 * Drives the curtain dissolve through the song. Once the game starts and while the audio plays, it
 * raises the _SliceAmount material value toward 1 and shifts the rim color. When the audio stops,
 * it flags the outro, swaps the sparkle effects, and runs the slice back down to 0. Only then does
 * it set g_gameFinished, which other scripts use to fade out.
 */
using UnityEngine;

public class bCurtainSliceOut : MonoBehaviour
{
    public AudioSource audioSrc;
    public ParticleSystem discoSparkles;
    public ParticleSystem discoSparklesFrontEnd;
    public Color rimColorBegin;
    public Color rimColorEnd;

    private float m_currSliceAmount;
    private float m_colorT = 0.0f;
    public float colorChangeFactor = 1.612f;
    public float timeFactor = 0.2f;

    void Awake()
    {
        // The field has not been assigned yet, so this pushes its default of 0 to the material.
        renderer.material.SetFloat("_SliceAmount", m_currSliceAmount);
    }

    void Update()
    {
        if (GlobalData.g_gameStart)
        {
            if (audioSrc.isPlaying)
            {
                if (m_currSliceAmount < 1.0f)
                {
                    m_colorT += colorChangeFactor * Time.deltaTime;
                    // At 0.2 per second, the slice reaches 1 after 5 seconds. By then m_colorT has
                    // reached about 1.612 × 5 ≈ 8.06.
                    m_currSliceAmount += timeFactor * Time.deltaTime;
                    renderer.material.SetFloat("_SliceAmount", m_currSliceAmount);
                    renderer.material.SetColor("_RimColor", rimColorBegin + m_colorT * (rimColorEnd - rimColorBegin));
                }
            }
            else
            {
                // These flags and effect changes are reapplied on every frame after the audio
                // stops.
                GlobalData.g_outroTransition = true;
                discoSparkles.enableEmission = false;
                discoSparkles.gameObject.SetActive(false);
                discoSparklesFrontEnd.enableEmission = true;

                if (m_currSliceAmount > 0.0f)
                {
                    // Both values fall at the same rates they rose, so the rim color retraces its
                    // path as the slice returns to 0.
                    m_colorT -= colorChangeFactor * Time.deltaTime;
                    m_currSliceAmount -= timeFactor * Time.deltaTime;
                    renderer.material.SetFloat("_SliceAmount", m_currSliceAmount);
                    renderer.material.SetColor("_RimColor", rimColorBegin + m_colorT * (rimColorEnd - rimColorBegin));
                }
                else
                {
                    GlobalData.g_gameFinished = true;
                    Debug.Log("done");
                }
            }
        }
    }
}
