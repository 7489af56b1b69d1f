/*
 * Draws the current wave samples as a 128-point line between two transforms. Awake fixes the
 * vertex count. Update recomputes the direction and its normal each frame so that moving ends are
 * followed, pins the first and last points to the ends, and offsets each interior point along the
 * normal by its sample.
 */
using UnityEngine;

public class bWaveDataLineVisualizer : MonoBehaviour {

    public AudioSource _audioSource;
    public Transform _waveBegin;
    public Transform _waveEnd;
    public float _exaggeration = 2f;

    private const int m_numSamples = 128;
    private LineRenderer m_myLineRenderer;
    private Vector3 m_myDirection,
        m_myTempVec = new Vector3(),
        m_offset = new Vector3(),
        m_lineSegmentNormal = new Vector3();

    public int _whichButton;

    void Awake() {
        this.m_myLineRenderer = GetComponent<LineRenderer>();
        this.m_myDirection = _waveEnd.position - _waveBegin.position;
        this.m_offset = m_myDirection / m_numSamples;
        // Rotating the direction by 90° in the XY plane gives the normal; its length is dropped by
        // normalized before use.
        this.m_lineSegmentNormal =
            new Vector3(
                -1f * this.m_myDirection.y,
                this.m_myDirection.x,
                0f);

        if (!this._audioSource) Debug.LogError("WaveDataLineVisualizer: missing audio source!");

        this.m_myLineRenderer.SetVertexCount(m_numSamples);
    }
	
	// Use this for initialization
	private void Start () {
	
	}
	
	// Update is called once per frame
	private void Update () {
        m_myDirection = _waveEnd.position - _waveBegin.position;
        this.m_lineSegmentNormal =
            new Vector3(
                -1f * this.m_myDirection.y,
                this.m_myDirection.x,
                0f);

        this.m_myLineRenderer.SetPosition(0,
            this._waveBegin.position);

        for (int i = 1; i < m_numSamples - 1; ++i) {
            // Point i sits i/128 of the way along, so the last interior point is at 126/128 and
            // the final segment to the end spans 2/128.
            float scalar = (float)i / m_numSamples;
            this.m_myTempVec = this._waveBegin.position + scalar * m_myDirection;
            // Samples 1 to 126 are read, so g_waveDataSamples needs at least 127 entries. For a
            // direction of (10, 0), exaggeration 2 and sample 0.1, point 64 lies 5 units along and
            // 0.2 off the line.
            this.m_myTempVec += this.m_lineSegmentNormal.normalized * this._exaggeration * GlobalData.g_waveDataSamples[i];

            // z is forced to 1 whatever the ends' z.
            this.m_myTempVec.z = 1f;
            this.m_myLineRenderer.SetPosition(i, m_myTempVec);
        }
        this.m_myLineRenderer.SetPosition(
            m_numSamples - 1,
            _waveEnd.position);

        this.m_myLineRenderer.SetColors(
            GlobalData.g_colorFromInput,
            GlobalData.g_colorFromInput);
	}
}
