/*
 * Each frame, sets the sibling Projector's near clip plane from the parent's world yaw, then
 * counter-rotates this object so the parent's yaw is cancelled.
 */
using UnityEngine;

public class bAlbumProjectorAlignZAxis : MonoBehaviour
{
    private Projector m_myProjector;

    void Start()
    {
        m_myProjector = GetComponent<Projector>();
    }

    void Update()
    {
        if (transform.parent.rotation.eulerAngles.y < float.Epsilon)
        {
            m_myProjector.nearClipPlane = 0.1f;
        }
        else if (transform.parent.rotation.eulerAngles.y < 20)
        {
            m_myProjector.nearClipPlane = 0.2f;
        }
        else
        {
            m_myProjector.nearClipPlane = 0.5f;
        }

        // A parent yaw of 30° gives a local yaw of 330°, and the two add up to a full turn.
        transform.localRotation = Quaternion.AngleAxis(360.0f - transform.parent.rotation.eulerAngles.y, Vector3.up);
    }
}
