using UnityEngine;

public class GeometryUtils
{
    /// <summary>
    /// Returns true if two lines intersect by setting the intersection Vector3
    /// </summary>
    /// <param name="p1">First point of line 1</param>
    /// <param name="p2">Second point of line 1</param>
    /// <param name="p3">First point of line 2</param>
    /// <param name="p4">Second point of line 2</param>
    /// <param name="intersection">The point of intersection</param>
    /// <returns>True if the two lines intersect</returns>
    public static bool LineLineIntersection2D(Vector2 p1, Vector2 p2, Vector2 p3, Vector2 p4, ref Vector3 intersection)
    {
        // find the lines coeffienents for Ax + By = C
        float A1 = p2.x - p1.x;
        float B1 = p2.y - p1.y;
        float A2 = p4.x - p3.x;
        float B2 = p4.y - p3.y;

        // calculate the denominator
        float denom = A1 * B2 - B1 * A2;
        // Parallel or collinear lines give a zero denominator, so no intersection is reported even
        // when the segments overlap.
        if (denom == 0.0f)
            return false;

        // calculate the possition of the point using parametric equations
        float C1 = p3.x - p1.x;
        float C2 = p3.y - p1.y;
        // r is the fraction along p1->p2 where the lines cross. Outside 0..1 the crossing lies
        // beyond the segment, so only segment hits count.
        float r = (C1 * B2 - C2 * A2) / denom;
        if (r < 0.0f || r > 1.0f)
            return false;

        // s is the same fraction along p3->p4.
        float s = (C1 * B1 - C2 * A1) / denom;
        if (s < 0.0f || s > 1.0f)
            return false;

        // Save the intersection value
        intersection.x = p1.x + (r * A1);
        intersection.y = p1.y + (r * B1);
        intersection.z = 0.0f;
        return true;
    }

    public static void CalculateNormal(Vector3 p1, Vector3 p2, out Vector3 normal)
    {
        // Rotates p2 - p1 a quarter turn counter-clockwise, e.g. p1 (0,0), p2 (1,0) gives (0,1).
        // Equal points give a zero vector.
        normal.x = p1.y - p2.y;
        normal.y = p2.x - p1.x;
        normal.z = 0;
        normal.Normalize();
    }

    public static void CalculateNormal(Vector3 p1, Vector3 p2, Vector3 p3, out Vector3 normal)
    {
        // Passes the unit directions from p2 toward p1 and p3, not the points, so the result is
        // perpendicular to their difference.
        CalculateNormal((p1 - p2).normalized, (p3 - p2).normalized, out normal);
    }

    public static void CalculateNormal(Vector2 p1, Vector2 p2, out Vector2 normal)
    {
        normal.x = p1.y - p2.y;
        normal.y = p2.x - p1.x;
        normal.Normalize();
    }

    public static float NormaliseAngle180(float angle)
    {
        // Moves the angle by whole turns into -180..180, e.g. 540 gives 180 and -190 gives 170.
        while (angle > 180)
        {
            angle -= 360;
        }

        while (angle < -180)
        {
            angle += 360;
        }

        return angle;
    }

    public static Vector2 RotateRight(Vector2 vec)
    {
        // Quarter turn clockwise, e.g. (0,1) gives (1,0).
        return new Vector2(vec.y, -vec.x);
    }

    public static Vector2 DirFromAngle(float angle)
    {
        float angleRadians = angle * Mathf.Deg2Rad;

        return new Vector2(Mathf.Cos(angleRadians), Mathf.Sin(angleRadians));
    }

    public static float RotationFromRight(Vector2 vec)
    {
        return Mathf.Atan2(vec.y, vec.x) * Mathf.Rad2Deg;
    }

    public static float RotationFromUp(Vector2 vec)
    {
        // Measured from +Y, e.g. (0,1) gives 0 and (1,0) gives -90.
        return RotationFromRight(vec) - 90;
    }

    public static Quaternion QuaternionFromUp(Vector2 vec)
    {
        return Quaternion.LookRotation(Vector3.forward, vec);
    }

    public static Quaternion QuaternionFromRight(Vector2 vec)
    {
        // Turning vec counter-clockwise first makes local X, not Y, point along vec.
        return Quaternion.LookRotation(Vector3.forward, -RotateRight(vec));
    }

    public static float AngleAroundAxis(Vector3 dirA, Vector3 dirB, Vector3 axis)
    {
        // Project A and B onto the plane orthogonal target axis
        dirA = dirA - Vector3.Project(dirA, axis);
        dirB = dirB - Vector3.Project(dirB, axis);

        // Find (positive) angle between A and B
        var angle = Vector3.Angle(dirA, dirB);

        // Return angle multiplied with 1 or -1
        return angle * (Vector3.Dot(axis, Vector3.Cross(dirA, dirB)) < 0 ? -1 : 1);
    }

    public static float Hermite(float p1, float t1, float v1, float t2, float amount)
    {
        // Ends return p1 and v1 exactly, with no float rounding from the polynomial.
        if (amount == 0.0f)
            return p1;
        if (amount == 1.0f)
            return v1;

        return ((2 * p1 - 2 * v1 + t2 + t1) * (amount * amount * amount)
           + (3 * v1 - 3 * p1 - 2 * t1 - t2) * (amount * amount) + (t1 * amount) + p1);
    }
}
