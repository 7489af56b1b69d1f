/*
 * Shows a UI sprite at full alpha on Awake, then fades it by fadeFactor per second and deactivates
 * its object once alpha reaches zero. At the default 0.3 that takes about 3.3 s.
 */
using UnityEngine;

public class bUISpriteFadeOut : MonoBehaviour {

    public float fadeFactor = 0.3f;
    private UISprite m_myUISprite;

    // Use this for initialization
    private void Awake () {
        this.m_myUISprite = GetComponent<UISprite>();
        if (!m_myUISprite) Debug.LogError("missing UISprite");

        m_myUISprite.alpha = 1f;
    }
    
    // Update is called once per frame
    private void Update () {

        if (this.m_myUISprite.alpha > 0f) {
            m_myUISprite.alpha -= this.fadeFactor * Time.deltaTime;
        }
        else {
            this.m_myUISprite.gameObject.SetActive(false);
        }
    
	}
}
