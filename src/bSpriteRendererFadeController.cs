/*
 * Eases a sprite's alpha and vertical scale toward a high pair of values while its
 * GlobalData.g_input slot is true, and toward a low pair otherwise. Start puts the sprite at the
 * low alpha and a y scale of 0.2. Update then moves each value a fraction of its remaining
 * distance every frame.
 */
using UnityEngine;

public class bSpriteRendererFadeController : MonoBehaviour {

	private SpriteRenderer m_mySpriteRenderer;
	private Color m_myTempColor;

	public int globalInputIndex;

	public float 
		alphaMin = 0.1f,
		alphaMax = 0.61f,
		alphaTweenSpeed = 5f;

	public float 
		scaleYMin = 0.2f,
		scaleYMax = 0.3f,
		scaleTweenSpeed = 5f;

	private Vector3
		m_myTempScale = new Vector3();

	// Use this for initialization
	private void Start () {
		m_mySpriteRenderer = GetComponent<SpriteRenderer> ();
		if (!m_mySpriteRenderer) Debug.LogError("missing SpriteRenderer");

		m_mySpriteRenderer.color = new Color (
			m_mySpriteRenderer.color.r,
			m_mySpriteRenderer.color.g,
			m_mySpriteRenderer.color.b,
			this.alphaMin);

		// Only y is set here; x and z keep their current values.
		m_myTempScale = new Vector3 (transform.localScale.x, 0.2f, transform.localScale.z);
		m_mySpriteRenderer.gameObject.transform.localScale = m_myTempScale;
	}
	
	// Update is called once per frame
	private void Update () {
		m_myTempColor = m_mySpriteRenderer.color;
		m_myTempScale = m_mySpriteRenderer.gameObject.transform.localScale;

		if (GlobalData.g_input[this.globalInputIndex]) {
			// Each frame closes speed × smoothDeltaTime of the gap. Going from 0.1 toward 0.61 at
			// speed 5 with 0.02 s frames, the step is 0.51 × 0.1 = 0.051, giving 0.151. A factor
			// above 1 overshoots the target.
			m_myTempColor.a += (this.alphaMax - m_myTempColor.a)
				* this.alphaTweenSpeed
				* Time.smoothDeltaTime;

			m_myTempScale += new Vector3(0f, this.scaleYMax - m_myTempScale.y, 0f)
			* this.scaleTweenSpeed
			* Time.smoothDeltaTime;
		} else {
			m_myTempColor.a += (this.alphaMin - m_myTempColor.a)
				* this.alphaTweenSpeed
				* Time.smoothDeltaTime;

			m_myTempScale += new Vector3(0f, this.scaleYMin - m_myTempScale.y, 0f)
			* this.scaleTweenSpeed
				* Time.smoothDeltaTime;
		}

		m_mySpriteRenderer.color = m_myTempColor;
		m_mySpriteRenderer.gameObject.transform.localScale = m_myTempScale;
	}
}
