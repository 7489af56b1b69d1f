/*
 * Gives a UI sprite a short scale punch every two to three seconds, with the interval chosen at
 * random per instance, but only while its colour is exactly white.
 */
using UnityEngine;

public class bWinloseStarAnimate : MonoBehaviour {

    private float m_timeElapsed;
    private UISprite m_myUISprite;
    public float interval = 2.0f;

	// Use this for initialization
	void Start () {
        this.m_myUISprite = GetComponent<UISprite>();
        interval = Random.Range(2.0f, 3.0f);
	}
	
	// Update is called once per frame
	void Update () {
        if (this.m_myUISprite.color != Color.white) {
            return;
        }

        m_timeElapsed += Time.deltaTime;
        if (m_timeElapsed > interval) {
            m_timeElapsed = 0f;
            
            iTween.PunchScale(gameObject, new Vector3(1.01f, 1.01f, 1f), 0.5f);
        }
        // Marks the widget changed every frame so it redraws with its current state.
        this.m_myUISprite.MarkAsChanged();
	}
}
