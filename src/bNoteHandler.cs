/*
 * Moves and manages every note in every lane each frame, using the shared note lists in
 * GlobalData. Notes whose hit tween has shrunk them are removed. Grey notes above y 0 are given
 * their lane color. Each note is placed along its lane by how far the audio time has run from its
 * spawn time to its start time. Notes with a swipe ID also drive a LineRenderer trail, which links
 * them to the swipe object they point at, then shrinks back toward the note as the note's start
 * time nears.
 */
using UnityEngine;

public class bNoteHandler : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    void Update()
    {
        // Nothing moves while GlobalData disallows updates, so notes freeze in place.
        if (!GlobalData.CanRunUpdate())
            return;

        for (int i = 0; i < GlobalData.LaneNum; i++)
        {
            Color color = GlobalData.GetColor(i);

            for (int j = 0; j < GlobalData.g_melodyNotes[i].Count; j++)
            {
                Vector3 localScale = GlobalData.g_melodyNotes[i][j].gameObj.gameObject.transform.localScale;
                // A note shrunk below 0.01 has finished its hit tween and is removed; j steps back
                // so the next note, shifted to the same index, is still handled this frame.
                if (localScale.y < 0.01f)
                {
                    GlobalData.KillOffNote(i, j--);
                    continue;
                }

                if (!GlobalData.g_gamePause)
                {
                    Vector3 worldPos = GlobalData.g_melodyNotes[i][j].gameObj.transform.position;
                    if (worldPos.y > 0.0f)
                    {
                        Color thisColor = GlobalData.g_melodyNotes[i][j].gameObj.color;

                        // A color whose red, green and blue are all within 0.05 of each other
                        // counts as uncolored (grey or white); notes already given another tint
                        // keep it.
                        if (Mathf.Abs(thisColor.r - thisColor.g) < 0.05f
                            && Mathf.Abs(thisColor.r - thisColor.b) < 0.05f)
                        {
                            GlobalData.g_melodyNotes[i][j].gameObj.color = color;
                        }
                    }
                }

                // moving notes
                float realTimeElapsed = GlobalData.g_currAudioTime - GlobalData.g_melodyNotes[i][j].spawnTime;
                // norm = (current - spawn) / (start - spawn): with spawn 0.10, start 0.20 and
                // current 0.15, norm is 0.5 and the note sits halfway along the lane; above 1 it
                // keeps moving past the end point.
                float realTimeTotal = GlobalData.g_melodyNotes[i][j].startTime - GlobalData.g_melodyNotes[i][j].spawnTime;

                float norm = realTimeElapsed / realTimeTotal; // interpolation param t
                Vector3 startEndVector = GlobalData.GetStartEndVector(i);
                Vector3 positionInterp = norm * startEndVector;

                GlobalData.g_melodyNotes[i][j].gameObj.transform.localPosition = GlobalData.GetSpawnLocation_Local(i) + positionInterp;

                // Notes with swipe ID -1 draw no trail; for the others the line is shown only
                // while swipeObj is set.
                if (GlobalData.g_melodyNotes[i][j].swipeID != -1)
                {
                    LineRenderer lineRenderer = GlobalData.g_melodyNotes[i][j].gameObj.GetComponent<LineRenderer>();
                    lineRenderer.enabled = GlobalData.g_melodyNotes[i][j].swipeObj == null ? false : true;

                    if (lineRenderer.enabled)
                    {
                        // Once the linked sprite is disabled, the note links to itself; while it
                        // links to another note, that note's current position is saved into
                        // lastKilledPosition so the trail can later start from there.
                        if (!GlobalData.g_melodyNotes[i][j].swipeObj.enabled)
                        {
                            GlobalData.g_melodyNotes[i][j].swipeObj = GlobalData.g_melodyNotes[i][j].gameObj;
                        }
                        else if (GlobalData.g_melodyNotes[i][j].swipeObj != GlobalData.g_melodyNotes[i][j].gameObj)
                        {
                            GlobalData.g_melodyNotes[i][j].lastKilledPosition = GlobalData.g_melodyNotes[i][j].swipeObj.transform.position;
                        }

                        // A note linked to itself draws from the saved position; otherwise it
                        // draws from the linked object.
                        Vector3 startPos = GlobalData.g_melodyNotes[i][j].swipeObj == GlobalData.g_melodyNotes[i][j].gameObj
                            ? GlobalData.g_melodyNotes[i][j].lastKilledPosition : GlobalData.g_melodyNotes[i][j].swipeObj.transform.position;
                        Vector3 endPos = GlobalData.g_melodyNotes[i][j].gameObj.transform.position;

                        // mighty cool effect
                        float t = 3.5f * norm;
                        // t grows 3.5 times faster than norm, so the trail head reaches its 0.95
                        // cap when norm is about 0.27.
                        Vector3 diff = endPos - startPos;

                        Color startColor = GlobalData.g_melodyNotes[i][j].startColor;
                        Color endColor = GlobalData.g_melodyNotes[i][j].endColor;

                        Color thisColor = GlobalData.g_melodyNotes[i][j].swipeObj.color;

                        // Both ends take the linked sprite's alpha, so the trail fades with it.
                        startColor.a = endColor.a = thisColor.a;

                        // keep translating forward
                        if (GlobalData.g_melodyNotes[i][j].swipeObj == GlobalData.g_melodyNotes[i][j].gameObj)
                        {
                            // norm_2 is 1 when the audio time equals diffNormTime and 0 at
                            // startTime. For example, start 0.5, diffNormTime 0.4 and current 0.45
                            // give 0.5, so the tail sits halfway between the saved position and
                            // the note. Below 0 the trail is dropped.
                            float realMusicGlowTimeElapsed = GlobalData.g_melodyNotes[i][j].startTime - GlobalData.g_currAudioTime;
                            float realMusicGlowTimeTotal = GlobalData.g_melodyNotes[i][j].startTime - GlobalData.g_melodyNotes[i][j].diffNormTime;
                            float norm_2 = realMusicGlowTimeElapsed / realMusicGlowTimeTotal;

                            if (norm_2 < 0)
                            {
                                GlobalData.g_melodyNotes[i][j].swipeObj = null;
                                lineRenderer.enabled = false;
                            }
                            else
                            {
                                Vector3 delta = norm_2 * -diff;
                                Vector3 extrapPos = endPos + delta;

                                lineRenderer.SetColors(startColor, endColor);

                                // early erase! to avoid laser showing up when music to have really just began
                                if (Vector3.Dot(endPos - extrapPos, endPos - extrapPos) < 1600)
                                {
                                    lineRenderer.SetPosition(0, extrapPos);
                                    lineRenderer.SetPosition(1, endPos);
                                }
                            }
                        }
                        else // translate forward until capped
                        {
                            // The head grows from startPos by t times diff, then snaps to the note
                            // once t passes 0.95.
                            Vector3 diffUpdated = t > 0.95f ? endPos : startPos + t * diff;

                            // Points are written only when startPos is no more than 300 units
                            // above the head and the line is under 40 units long.
                            if (startPos.y < diffUpdated.y + 300.0f)
                            {
                                if ((startPos - diffUpdated).sqrMagnitude < 1600)
                                {
                                    lineRenderer.SetPosition(0, startPos);
                                    lineRenderer.SetPosition(1, diffUpdated);
                                }
                            }               

                            lineRenderer.SetColors(startColor, endColor);
                        }
                    }
                }
            }
        }
    }

}
