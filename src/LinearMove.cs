/*
 * Flies the object toward target over eta seconds while spinning and shrinking it, then hides and
 * deactivates it. Restart must be called to begin each flight.
 */
using UnityEngine;

public class LinearMove : MonoBehaviour {			
	public float myRotSpeed;
	public Transform target;
	Vector3 m_velocity;
	float timer = 0;
	UISprite m_myUISprite;
	public bool isAnimating = false;
	public float maxScale = 256;
	public float fadeFactor = 0.612f;
	public float eta = 1.0f;
	void Start () {
	}
	public void Restart()
	{
		isAnimating = true;
		timer = 0;
		// The offset is divided by eta, so 10 units with eta 2 gives 5 units per second. The
		// target's later movement is not followed.
		m_velocity = new Vector3((this.target.position.x - this.transform.position.x)/eta,
		                         (this.target.position.y - this.transform.position.y)/eta,
		                         (this.target.position.z - this.transform.position.z)/eta);
		myRotSpeed = Random.Range(90f,270f);
		this.renderer.enabled = true;
	}
	// Update is called once per frame
	void Update () {			
		
		if (isAnimating) {
			// Once timer passes eta, the object snaps to the origin and its rendering, component
			// and object are all switched off.
			if (timer > eta)
			{
				this.transform.position = Vector3.zero;
				isAnimating = false;
				this.enabled = false;
				this.renderer.enabled = false;
				this.gameObject.SetActive(false);
				return;
			}
			
			this.transform.Rotate(Vector3.forward * Time.deltaTime * myRotSpeed);
			timer+=Time.deltaTime;
			this.transform.position = this.transform.position +  m_velocity * Time.deltaTime;				
			// The phase runs from pi/2 to pi over eta seconds, so the scale falls from maxScale at
			// the start to 0 on arrival.
			float phasePerSecond = (1.5707964f / eta );
			float startPhase = ( 1.5707964f);
			float phase = phasePerSecond * timer + startPhase;
			float scale = (Mathf.Sin(phase)*maxScale);
			this.transform.localScale = new Vector3(scale, scale,1);
		}
	}
}
