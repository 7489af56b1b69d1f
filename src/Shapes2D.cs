using UnityEngine;

public static class Shapes2D {

    public static bool LineSegmentVsCircleIntersection( Vector3 _lineStart, Vector3 _lineEnd, Vector3 _circleCenter, float _circleRadius )
    {
        // This is a bit long-winded but is correct and shows
        // every step in an example that is hopefully easy to understand

        // Compute the line vector and possibly normalize it
        Vector3 lineVector = _lineEnd - _lineStart;
        float lineLength = lineVector.magnitude;

        // When start equals end the vector stays zero, the projection is 0, and the test becomes
        // whether the start point lies within the radius.
        lineVector.Normalize();

        // Find vector from line start to circle center
        Vector3 lineStartToCenter = _circleCenter - _lineStart;

        float projectionLength = Vector3.Dot( lineStartToCenter, lineVector.normalized );

        float hypotenuseSquared = Vector3.Dot( lineStartToCenter, lineStartToCenter );
        // Pythagoras gives the squared perpendicular distance; beyond either end of the segment the
        // distance past that end is added, so the segment is tested, not the infinite line.
        float overshoot = projectionLength - Mathf.Clamp( projectionLength, 0f, lineLength );
        float distanceFromCenterToLineSquared = hypotenuseSquared - projectionLength * projectionLength + overshoot * overshoot;
        return distanceFromCenterToLineSquared <= _circleRadius * _circleRadius;
    }

    public static bool CircleVsAABBIntersection( Circle _circle, AABB2 _box )
    {
        // The closest point of the box to the circle centre is found by clamping the centre to the
        // box on each axis.
        float closestX = Mathf.Clamp( _circle.center.x, _box.minPt.x, _box.maxPt.x );
        float closestY = Mathf.Clamp( _circle.center.y, _box.minPt.y, _box.maxPt.y );

        float xDifference = _circle.center.x - closestX;
        float yDifference = _circle.center.y - closestY;

        // The test is strict (<), so a circle that only touches the box does not count as
        // intersecting.
        return xDifference * xDifference + yDifference * yDifference < _circle.radius * _circle.radius;
    }

    public static bool PointVsCircleIntersection( Vector2 _point, Circle _circle )
    {
        // compare the distance between _point and _circle.center with
        // _circle.radius. To avoid a square root the squared distance can be
        // compared instead.

        Vector2 toPoint = _point - _circle.center;
        return Vector2.Dot( toPoint, toPoint ) < (_circle.radius * _circle.radius);
    }

    public static bool PointVsAABBIntersection( Vector2 _point, AABB2 _box )
    {
        // If all of these conditions are true, then the point is
        // inside the box
        return ((_box.minPt.x < _point.x) && (_point.x < _box.maxPt.x)
            && (_box.minPt.y < _point.y) && (_point.y < _box.maxPt.y));
    }

    public static bool CircleVsCircleIntersection( Circle _circle1, Circle _circle2 )
    {
        // Just like point vs circle except we need both radii

        Vector2 centerToCenter = _circle1.center - _circle2.center;
        return Vector2.Dot( centerToCenter, centerToCenter ) < ((_circle1.radius + _circle2.radius) * (_circle1.radius + _circle2.radius));
    }
}
