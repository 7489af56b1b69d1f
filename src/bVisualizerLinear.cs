/*
 * Scales a UI sprite's x and y each frame from one wave sample in GlobalData, and sets its alpha
 * to the size of that scale.
 */
using UnityEngine;

public class bVisualizerLinear : MonoBehaviour {

    public int index;
    private Vector3 temp = new Vector3();

    private UISprite m_myUISprite;

	// Use this for initialization
	private void Start () {
        m_myUISprite = GetComponent<UISprite>();
        if (!this.m_myUISprite) Debug.LogError("bVisualizerLinear: missing m_myUISprite");
	}
	
	// Update is called once per frame
	private void Update () {
	    this.temp = this.gameObject.transform.localScale;
        float sign = (GlobalData.g_waveDataSamples[index] >= 0f) ? 1f : -1f;
        // The sample is pushed 0.5 away from zero: -0.2 gives -0.7, which mirrors the sprite, and
        // 0 gives 0.5.
        temp.y = temp.x = GlobalData.g_waveDataSamples[index] + 0.5f * sign;
        this.gameObject.transform.localScale = this.temp;
        this.m_myUISprite.alpha = Mathf.Abs(this.temp.x);
	}
}
