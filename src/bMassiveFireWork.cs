/*
 * While ActivateParticles is set, counts down a random delay, then moves the object to a random x
 * and y near the origin and restarts its particle system. It then clears the flag, so it fires
 * once per activation.
 */
using UnityEngine;

public class bMassiveFireWork : MonoBehaviour
{
    public bool ActivateParticles;
    float time;
    bool activated;
    public float startinterval;
    public float endinterval;


    // Use this for initialization
    void Start()
    {
        time = Random.Range(startinterval, endinterval);
        activated = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Clearing the flag pauses the countdown without resetting it.
        if (ActivateParticles)
        {
           activated = true;
        }
        else
        {
           activated = false;

        }

        if (activated)
        {
            if (time < 0)
            {
                // The integer maximum is exclusive, so x and y fall in -0.5 to 0.49999.
                gameObject.transform.position = new Vector3(0.00001f*Random.Range(-50000, 50000), 0.00001f*Random.Range(-50000, 50000),gameObject.transform.position.z);
                gameObject.particleSystem.Stop();
                gameObject.particleSystem.Play();
                time = Random.Range(startinterval, endinterval);
                ActivateParticles = false;
                return;
            }


            time -= Time.deltaTime;
        }
    }
}
