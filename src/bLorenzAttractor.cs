/*
 * Each frame, cross-fades a shared color between random targets and averages the audio source's
 * 1024-bin spectrum, publishing both through static getters so other scripts read the latest
 * values. The static fields are shared by every instance, so with several instances the last one
 * to update wins. Drawline seeds the Lorenz equations from that average and steps them with Euler
 * integration.
 */
using UnityEngine;

public class bLorenzAttractor : MonoBehaviour
{
    public int _lorenzSamples = 128;
    private float h = 0.01f;
    private float a = 8;
    private float b = 28;
    private float c = 3;
    public AudioSource _audioSource;

    private float x0, y0, z0, x1, y1, z1;

    private Vector3 m_pointFinal = new Vector3();
    private Vector3 m_temp = new Vector3();

	float[] m_samples = new float[1024];
	static float m_avg;
	static float m_avg2;
    public float _timeModulo = 2.0f;
    float m_timeElapsed;

	static Color m_colorThisFrame = new Color();
    Color m_randomColor = new Color();
    Color m_prevColor = new Color();

    public static float GetAverageSpectrumValueThisFrame()
    {
        return m_avg;
    }

    public static float GetAverageSpectrumValueThisFrame2()
    {
        return m_avg2;
    }

    public static Color GetColorThisFrame()
    {
        return m_colorThisFrame;
    }

    public static Color GetFlippedColorThisFrame()
    {
        // Inverts RGB and keeps alpha, e.g. (0.2, 0.5, 1) becomes (0.8, 0.5, 0).
        return new Color((1-m_colorThisFrame.r), (1-m_colorThisFrame.g), (1-m_colorThisFrame.b), m_colorThisFrame.a);
    }

    // Use this for initialization
    void Start()
    {
        x0 = 10.0f;
        y0 = 0.2f;
        z0 = 0.7f;
        m_temp.y = 0;
        m_randomColor.a = 1;
        m_randomColor.r = Random.Range(0.0f,1.0f);
        m_randomColor.g = Random.Range(0.0f, 1.0f);
        m_randomColor.b = Random.Range(0.0f, 1.0f);
    }

    // Update is called once per frame
    void Update()
    {
        // give each run a random color

        m_timeElapsed += Time.deltaTime;
        if (m_timeElapsed > _timeModulo)
        {
            m_timeElapsed = 0;
            // Color is a struct, so this copies the old target and the next fade starts from it.
            m_prevColor = m_randomColor;
            m_randomColor.r = Random.Range(0.3f, 1.0f);
            m_randomColor.g = Random.Range(0.3f, 1.0f);
            m_randomColor.b = Random.Range(0.3f, 1.0f);
        }

        // Lerp clamps t to 0..1, so the fade finishes one second into each period and then holds;
        // the first period starts from all-zero, transparent black.
        m_colorThisFrame = Color.Lerp(m_prevColor, m_randomColor, m_timeElapsed);

        ComputeAverage();
    }

    void ComputeAverage()
    { 
		if (_audioSource.audio.isPlaying) 
		{
			_audioSource.audio.GetSpectrumData(m_samples, 0, FFTWindow.Rectangular );
			m_avg = m_samples[0];

			for (int i=1; i<1024; i++) {
				m_avg += m_samples[i];
			}

			// Averages all 1024 bins.
			m_avg /= 1024;
		}
		else
		{
			// Reports silence as zero.
			m_avg = 0;
		}
    }

    void Drawline()
    {
        // If m_avg is 0, the start is the origin, a fixed point, so every step stays at zero.
        x0 = 10240 * m_avg;
        y0 = 1024 * m_avg;
        z0 = 716.8f * m_avg;

        for (int i = 0; i < _lorenzSamples; i++)
        {
            // Euler step with h 0.01 and parameters 8, 28, 3.
            x1 = x0 + h * a * (y0 - x0);
            y1 = y0 + h * (x0 * (b - z0) - y0);
            z1 = z0 + h * (x0*y0 - c * z0);

            x0 = x1;
            y0 = y1;
            z0 = z1;

            // Overwritten each step, so only the last point remains.
            m_pointFinal.x = x0;
            m_pointFinal.y = y0;
            m_pointFinal.z = z0;

          }

    }//end of drawline

}
