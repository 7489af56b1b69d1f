/*
 * Serves as one lane's hit zone, chosen by whichIndex. While the main track plays, any note
 * entering or staying in the trigger is checked by MyDetection. If the lane is pressed, the
 * overlap is flagged and a full-size note scores: it gains health, plays effects, updates the
 * counters and starts the note's shrink tween, and bNoteHandler removes the note once that tween
 * is done. Update uses the overlap flag to tell a press that touched a note from an over-press,
 * which drains health after a short grace period.
 */
using UnityEngine;

public class bOnNoteTrigger : MonoBehaviour
{
    /// <summary>
    /// Seconds a lane can be held without touching a note before the health drain starts.
    /// </summary>
    private const float WRONGFUL_PRESS_TIME_THRESHOLD = 0.2f; // 0.2 sec
    public AudioSource[] bonusSoundFX; // sound effect for bonus
    public AudioSource mainTrack; // for referencing whether audio playing
    public AllocatedParticles alloctedParticles;
    public ParticleSystem myExplosion; // referenecing the note's explosion particle effect
    public ParticleSystem myFragments;
    public bLabelFade myLabelAnimator;
    public bLabelFade myLabelComboAnimator;
    public bLabelFade myLabelBonusAnimator;
    public bLabelFade myLabelMissAnimator;
    public Color myFeedbackColor = new Color(1, 1, 1, 1);
    public float labelFeedbackInitialAlpha = 1f;
    public float scoreBonusMultiply = 0.05f;
    public int whichIndex;
    public Color tipColorMax = Color.white;
    public Color tipColorMin = new Color(0.8f, 0.8f, 0.8f, 1f);
    private UISprite m_myUISprite;

    private void MyDetection(Collider2D other)
    {
        GlobalData.g_intersection[whichIndex] = false;

        if (GlobalData.g_input[whichIndex])
        {
            // The overlap flag is raised only for a pressed lane while not paused; Update reads it
            // and clears it.
            GlobalData.g_intersection[whichIndex] = !GlobalData.g_gamePause;

            // OnTriggerStay repeats each physics step, and this check stops a note from scoring
            // again once its tween has shrunk it below 0.99.
            if (other.gameObject.transform.localScale.y > 0.99f)
            {
                GlobalData.g_health += GlobalData.g_GAIN_PER_HIT;
                if (GlobalData.g_health > 1f)
                    GlobalData.g_health = 1f;

                myExplosion.Stop();
                myExplosion.Play();

                myFragments.Stop();
                myFragments.Play();          

                other.gameObject.GetComponent<TweenScale>().enabled = true;
                // After this 0.1612 s tween, bNoteHandler removes the note when its scale y drops
                // below 0.01.
                other.gameObject.GetComponent<TweenScale>().duration = 0.1612f;
                other.gameObject.GetComponent<TweenScale>().PlayForward();
               
                GlobalData.g_hits++;
                GlobalData.g_comboStreak++;
                GlobalData.g_streak++;
                GlobalData.g_maxComboStreak = Mathf.Max(GlobalData.g_maxComboStreak, GlobalData.g_comboStreak);
                GlobalData.g_bonusAccum++;

                // The accumulator resets on reaching the requirement, so with a requirement of 10
                // the bonus fires on the 10th and 20th unbroken hits; a miss resets it in
                // bOnFadeTrigger.
                if (GlobalData.g_bonusAccum == GlobalData.g_BONUS_REQUIREMENT)
                {
                    GlobalData.g_bonusAccum = 0;
                    GlobalData.g_bonusCounter++;

                    // The integer Random.Range excludes its upper bound, so any of the bonus
                    // sounds can be picked.
                    int index = Random.Range(0, bonusSoundFX.Length);

                    bonusSoundFX[index].Stop();
                    bonusSoundFX[index].Play();

                    myLabelBonusAnimator.gameObject.particleSystem.Stop();
                    myLabelBonusAnimator.gameObject.particleSystem.Play();

                    myLabelBonusAnimator.gameObject.GetComponent<UILabel>().text = "BONUS " + GlobalData.g_bonusCounter.ToString();
                    myLabelBonusAnimator.gameObject.GetComponent<UILabel>().alpha = labelFeedbackInitialAlpha;
                    myLabelBonusAnimator.TweenScaleMe();   
                }

                myLabelComboAnimator.gameObject.GetComponent<UILabel>().text = "COMBO " + GlobalData.g_comboStreak.ToString();
                myLabelComboAnimator.gameObject.GetComponent<UILabel>().alpha = labelFeedbackInitialAlpha;
                myLabelComboAnimator.TweenScaleMe();
            }
        }
        else
            GlobalData.g_intersection[whichIndex] = false;
    }

    // NOTE Logic handling
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (!mainTrack.isPlaying)
            return;
        MyDetection(other);
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if (!mainTrack.isPlaying)
            return;
        MyDetection(other);
    }

    private void OnTriggerExit2D(Collider2D other)
    {    
    }

    private void Awake()
    {             
        if (!myLabelAnimator)
            Debug.LogError("missing label animator");

        if (!myLabelMissAnimator)
            Debug.LogError("missing miss animator");

        if (!myLabelComboAnimator)
            Debug.LogError("missing combo animator");

        m_myUISprite = GetComponent<UISprite>();
        if (!m_myUISprite)
            Debug.LogError("missing UISprite");

        if (!myFragments)
            Debug.LogError("missing bActivateNoteExplosionTest");
    }

    void Update()
    {
        // Holding the lane tints the tip. Releasing only changes the tint, and g_overpressTime
        // keeps its value until a press touches a note.
        if (GlobalData.g_input[whichIndex])
        {        
            // graphics
            m_myUISprite.color = tipColorMax;

            // A note touched since the last frame resets the over-press timer; otherwise the timer
            // grows while updates run. For example, after 0.3 s held with no note, about 0.1 s has
            // drawn g_PENALTY_PER_SEC times 0.1 from health.
            if (GlobalData.g_intersection[whichIndex] == true)
            {
                GlobalData.g_intersection[whichIndex] = false;
                GlobalData.g_overpressTime[whichIndex] = 0;
            }
            else
            {
                if (GlobalData.CanRunUpdate())
                {
                    GlobalData.g_overpressTime[whichIndex] += Time.deltaTime;

                    if (GlobalData.g_overpressTime[whichIndex] > WRONGFUL_PRESS_TIME_THRESHOLD)
                    {
                        GlobalData.g_penaltyTime += Time.deltaTime;

                        if (GlobalData.g_currAudioTime < 0.996f)
                            GlobalData.g_health -= GlobalData.g_PENALTY_PER_SEC * Time.deltaTime;
                    }
                }
            }
        }
        else
            m_myUISprite.color = tipColorMin;
    }
}
