/*
 * Shows a countdown to the song on a label and fades out three gem sprites as the seconds pass.
 * Once the countdown ends, it shrinks this object away.
 */
using UnityEngine;

public class bCountdown : MonoBehaviour
{
    public UISprite[] gemCounters;

    /// <summary>
    /// A value of -1 means no countdown is running. Until BeginCountDown is called, Update takes
    /// the ended branch.
    /// </summary>
    private float timeRemaining = -1;
    private UILabel m_myUILabel = null;

    public void BeginCountDown()
    {
        // Calling this again restarts the countdown from the full delay and replays the gems'
        // reverse tweens.
        timeRemaining = (float)GlobalData.g_delayBeforeSong;

        for (var i = 0; i < gemCounters.Length; i++)
        {
            gemCounters[i].enabled = true;
            gemCounters[i].gameObject.GetComponent<TweenAlpha>().enabled = true;
            gemCounters[i].gameObject.GetComponent<TweenAlpha>().PlayReverse();
        }
    }

    void Awake()
    {
        // Fetched in Awake, so the label is ready before any other script's Start can call
        // BeginCountDown.
        m_myUILabel = GetComponent<UILabel>();
        if (!m_myUILabel)
        {
            Debug.LogError("missing UILabel");
        }
    }

    void Update()
    {
        // With a delay of 3, the label reads 3.0 down to 0.0. Gem 2 starts fading at 1.9 and gem 1
        // at 0.9.
        timeRemaining -= Time.deltaTime;

        if (timeRemaining < 0)
        {
            // Gem 0 fades only once the time has run out, and the object scales to zero over 1
            // second.
            gemCounters[0].gameObject.GetComponent<TweenAlpha>().PlayForward(); // gotta make sure the last gem gets a fade out
            iTween.ScaleTo(gameObject, Vector3.zero, 1.0f);
        }
        else
        {
            m_myUILabel.text = timeRemaining.ToString("f1");

            if (0 <= timeRemaining && timeRemaining < 1.0f)
            {
                gemCounters[1].gameObject.GetComponent<TweenAlpha>().PlayForward();
            }
            else if (1.0f <= timeRemaining && timeRemaining < 2.0f)
            {
                gemCounters[2].gameObject.GetComponent<TweenAlpha>().PlayForward();
            }
            else
            {
                gemCounters[0].enabled = true;
                gemCounters[1].enabled = true;
                gemCounters[2].enabled = true;
            }
        }
    }
}
