/*
 * Spreads spectrum tick marks around a circle at start, then each frame stretches each mark along
 * its x axis by its spectrum sample.
 */
using UnityEngine;

public class bCircularSpectrum : MonoBehaviour
{
    public GameObject[] spectrumTickMarks;
    public float minScale = 0.2f;
    public float scaleFactor = 2.0f;
    private float m_deltaAngle = 0.0f;

    public float startingAngle = 110.0f;
    public float endingAngle = 360.0f + 70.0f;


    void Start()
    {
        // With the defaults and 32 marks, the step is (430 - 110) / 32 = 10°. The last mark lands
        // one step short of endingAngle.
        m_deltaAngle = (endingAngle - startingAngle) / spectrumTickMarks.Length;

        float currentAngle = startingAngle;
        for (int i = 0; i < spectrumTickMarks.Length; i++)
        {
            float c = Mathf.Cos(currentAngle * Mathf.Deg2Rad);
            float s = Mathf.Sin(currentAngle * Mathf.Deg2Rad);
            // Rotates this object's (x, y) position about the world origin by currentAngle and
            // places the mark there with z set to 0.
            spectrumTickMarks[i].transform.position = new Vector3(c * gameObject.transform.position.x - s * gameObject.transform.position.y, s * gameObject.transform.position.x + c * gameObject.transform.position.y, 0.0f);
            spectrumTickMarks[i].transform.Rotate(new Vector3(0.0f, 0.0f, currentAngle));


            currentAngle += m_deltaAngle;
            Debug.Log("copied: " + i.ToString());
        }
    }

    void Update()
    {
        for (int i = 0; i < spectrumTickMarks.Length; i++)
        {
            // Mark i reads sample i, so the spectrum array needs at least as many samples as there
            // are marks. A sample of 0.5 gives an x scale of 0.2 + 2 × 0.5 = 1.2.
            spectrumTickMarks[i].transform.localScale = new Vector3(minScale + scaleFactor * GlobalData.g_spectrumSamples[i], 1, 1);
        }
    }
}
