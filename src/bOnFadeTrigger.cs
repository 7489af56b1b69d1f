/*
 * Handles notes that reach the miss zone. A note that enters at full size (scale y above 0.99, so
 * not already shrinking from a hit) counts as a miss: it resets the combo, bonus and streak, adds
 * a miss, takes health unless the song is nearly over, and shakes the miss label. It then gets a
 * new TweenColor that turns it grey over 0.2 s, with MyDestroy set as the finish callback.
 */
using UnityEngine;

public class bOnFadeTrigger : MonoBehaviour
{
    public bLabelFade myLabelMissAnimator;
    public EventDelegate myEvent;
    TweenColor tc;

    public void MyDestroy()
    {
        // UITweener.current is the tween firing its finish event; only the last stored tween is
        // disabled here.
        if (null != tc && tc == UITweener.current)
        {
            tc.enabled = false;
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.transform.localScale.y > 0.99f)
        {
            if (other.gameObject.transform.localScale.y > 0.99f)
            {
                GlobalData.g_comboStreak = 0;
                GlobalData.g_bonusAccum = 0;
                GlobalData.g_misses++;

                // No health is lost past 0.996 of the song, which matches the win threshold in
                // bNoteManager.
                if (GlobalData.g_currAudioTime < 0.996f)
                    GlobalData.g_health -= GlobalData.g_PENALTY_PER_MISS;

                myLabelMissAnimator.gameObject.GetComponent<UILabel>().alpha = 1;
                myLabelMissAnimator.TweenShakeMe();

                GlobalData.g_streak = 0;
            }

            TweenColor myTweenComp = other.gameObject.AddComponent<TweenColor>();
            myTweenComp.from = other.gameObject.GetComponent<UISprite>().color;
            myTweenComp.to = Color.grey;
            myTweenComp.duration = 0.2f;
            myTweenComp.style = UITweener.Style.Once;
            // Only the latest tween is kept; MyDestroy disables it when it is the one that finished.
            tc = myTweenComp;

            // The callback is set to MyDestroy on this component and added to the new tween's
            // finish events.
            myEvent.Set(this, "MyDestroy");
            myTweenComp.AddOnFinished(myEvent);

            myTweenComp.PlayForward();
        }
    }
}
