/*
 * Converts screen pixel positions into fractions of the screen width and height, so 480 on a
 * 960-pixel-wide screen becomes 0.5. The shared Vector2 field is a struct, so each caller receives
 * its own copy.
 */
using UnityEngine;

public static class SchemataGetTouch {

    static Touch[] m_touchInfos = new Touch[10];
    static Vector2 m_touchPositionNormalized = new Vector2();

    public static Vector2 GetMouseButtonNormalized( int _index )
    {
        // The index argument is not used here; only the current mouse position is read.
        m_touchPositionNormalized.x = Input.mousePosition.x / Screen.width;
        m_touchPositionNormalized.y = Input.mousePosition.y / Screen.height;
        return m_touchPositionNormalized;
    }

    public static Vector2 GetTouchPositionNormalized( int index )
    {
        // The touch is cached in a ten-entry array, so the index must be between 0 and 9.
        m_touchInfos[index] = Input.GetTouch( index );
        m_touchPositionNormalized.x = m_touchInfos[index].position.x / Screen.width;
        m_touchPositionNormalized.y = m_touchInfos[index].position.y / Screen.height;
        return m_touchPositionNormalized;
    }

    public static Vector2 TouchScreenCoordsToGUINormalizedCoords(Vector2 p)
    {
        m_touchPositionNormalized.x = p.x / Screen.width;
        m_touchPositionNormalized.y = p.y / Screen.height;
        return m_touchPositionNormalized;
    }
}
