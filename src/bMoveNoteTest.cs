/*
 * Moves this object at _speed units per second along the direction to _target taken at Start, and
 * turns it each frame to face the target tilted 90 degrees.
 */
using UnityEngine;

public class bMoveNoteTest : MonoBehaviour
{
    public Transform _target;
    public float _speed = 10; // unit/second

    Vector3 m_myDir;

    void Start()
    {
        // The direction is fixed here, so later target movement changes only the facing and not
        // the path.
        m_myDir = (_target.position - this.transform.position);
    }

    void Update()
    {
        this.transform.LookAt(_target.position, Vector3.up);
        this.transform.Rotate(Vector3.right, 90.0f);
        this.transform.position += _speed * Time.deltaTime * m_myDir.normalized;
    }
}
