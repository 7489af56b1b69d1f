/*
 * Slides this object along x in step with the background track's playback, draws a vertical line
 * at that x after rendering, and toggles pause/play on the A key.
 */
using UnityEngine;

public class bRenderPlayCursor : MonoBehaviour 
{
	public AudioSource bgm;
	public LineRenderer lr;
	
	private float m_x;

	// Use this for initialization
	void Start()	
	{
		
	}

	// Update is called once per frame
	void Update ()	
	{
		if(Input.GetKeyDown(KeyCode.A))
		{
			if(bgm.isPlaying)
			{
				bgm.Pause();
			}
			else
			{
				bgm.Play();
			}
		}
		
		// The fraction of the clip played is mapped onto 0..1440, so halfway through gives x =
		// 720.
		m_x = (bgm.time / bgm.clip.length) * 1440.0f;
		
		transform.position = new Vector3(m_x, transform.position.y, transform.position.z);
	}
	
	void OnPostRender()
	{
		lr.SetPosition(0, new Vector3(m_x, -100.0f, 0.0f));
		lr.SetPosition(1, new Vector3(m_x, 100.0f, 0.0f));
	}
}
