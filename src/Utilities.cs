/*
 * Static helpers for 2D motion. One easing function maps elapsed time to an eased value for a
 * chosen Shape. Other helpers turn direction vectors into angles or transform rotations, and turn
 * angles into circle points or unit directions. The methods share no state, and every member shown
 * is static even though the class derives from MonoBehaviour.
 */
using UnityEngine;

public class Utilities : MonoBehaviour
{

    /// <summary>
    /// b is the start value, c the total change, t the elapsed time and d the duration, and each
    /// branch scales t by d before shaping it. Reassigning t inside a branch only changes the local
    /// copy. With d of zero the float divisions give infinity or NaN rather than throwing. Example
    /// for SineInOut with b=0, c=10, d=2, t=1: -5*(cos(pi/2)-1) = 5, which is half the change at
    /// half the duration.
    /// </summary>
    public static float EaseCurve(Shape type, float b, float c, float t, float d)
    {
        float backEaseSize = 1.70158f;
        if (type == Shape.SineInOut)
        {
            return -c / 2f * (Mathf.Cos(Mathf.PI * t / d) - 1f) + b;
        }
        else if (type == Shape.SineIn)
        {
            return -c * Mathf.Cos(t / d * (Mathf.PI / 2f)) + c + b;
        }
        else if (type == Shape.SineOut)
        {
            return c * Mathf.Sin(t / d * (Mathf.PI / 2f)) + b;
        }
        else if (type == Shape.SineOutBack)
        {
            // Rises to b+c at the midpoint and falls back to b at t=d; with d=2 and t=1, sin(pi/2)
            // gives exactly c.
            if (t < (d / 2.0f))
            {
                return c * Mathf.Sin((t * 2f) / d * (Mathf.PI / 2f)) + b;
            }
            else
            {
                return c * Mathf.Sin(((d - t) * 2f) / d * (Mathf.PI / 2f)) + b;
            }
        }
        else if (type == Shape.CircInOut)
        {
            // t is rescaled to run from 0 to 2. Values below 1 use the first half; otherwise t is
            // shifted down by 2 for the second half.
            if ((t = t / (d / 2f)) < 1f)
            {
                return -c / 2f * (Mathf.Sqrt(1 - t * t) - 1) + b;
            }
            return c / 2f * (Mathf.Sqrt(1 - (t -= 2) * t) + 1) + b;
        }
        else if (type == Shape.CircIn)
        {
            return -c * (Mathf.Sqrt(1 - (t /= d) * t) - 1) + b;

        }
        else if (type == Shape.CircOut)
        {
            return c * Mathf.Sqrt(1 - ((t = t / d - 1)) * t) + b;
        }
        else if (type == Shape.ExpoInOut)
        {
            // These guards return the exact ends, because the formula gives b + c/2048 at t=0
            // instead of b.
            if (t == 0)
            {
                return b;
            }

            if (t == d)
            {
                return b + c;
            }

            if ((t = t / (d / 2f)) < 1f)
            {
                return c / 2 * Mathf.Pow(2, 10 * (t - 1f)) + b;
            }
            return c / 2f * (-Mathf.Pow(2, -10 * (t -= 1)) + 2) + b;
        }
        else if (type == Shape.ExpoIn)
        {
            // Without this guard t=0 would give c*2^-10 + b, which is b + c/1024.
            if (t == 0)
            {
                return b;
            }
            return c * Mathf.Pow(2, 10 * (t / d - 1)) + b;

        }
        else if (type == Shape.InCubic)
        {
            return c * (t /= d) * t * t + b;
        }
        else if (type == Shape.OutCubic)
        {
            return c * ((t = t / d - 1) * t * t + 1) + b;

        }
        else if (type == Shape.InOutCubic)
        {
            if ((t = (t) / (d / 2f)) < 1)
            {
                return c / 2f * t * t * t + b;
            }
            return c / 2f * ((t -= 2f) * t * t + 2) + b;
        }
        else if (type == Shape.InQuart)
        {
            return c * (t /= d) * t * t * t + b;
        }
        else if (type == Shape.OutQuart)
        {
            return -c * ((t = t / d - 1f) * t * t * t - 1f) + b;
        }
        else if (type == Shape.InOutQuart)
        {
            if ((t = t / (d / 2)) < 1)
            {
                return c / 2f * t * t * t * t + b;
            }
            return -c / 2f * ((t -= 2) * t * t * t - 2) + b;
        }
        else if (type == Shape.InBack)
        {
            // With s=1.70158 the value first dips below b. At t/d=0.5 it gives
            // 0.25*(1.35079-1.70158), about 8.8% of c below b.
            float s = backEaseSize;
            return c * (t /= d) * t * ((s + 1f) * t - s) + b;
        }
        else if (type == Shape.OutBack)
        {
            float s = backEaseSize;
            return c * ((t = t / d - 1f) * t * ((s + 1f) * t + s) + 1f) + b;
        }
        else if (type == Shape.InOutBack)
        {
            float s = backEaseSize;
            // s is multiplied by 1.525, to about 2.595, in whichever branch runs, which widens the
            // overshoot on both ends.
            if ((t = t / (d / 2)) < 1)
            {
                return c / 2 * (t * t * (((s *= (1.525f)) + 1) * t - s)) + b;
            }
            return c / 2f * ((t -= 2) * t * (((s *= (1.525f)) + 1) * t + s) + 2f) + b;
        }
        else if (type == Shape.ExpoOut)
        {
            // The formula alone would give c*(1-2^-10)+b at t=d, so the end is returned exactly.
            if (t == d)
            {
                return b + c;
            }
            return c * (-Mathf.Pow(2f, -10 * t / d) + 1) + b;
        }
        else
        {
            // Any Shape not matched above falls back to the SineInOut formula.
            return -c / 2f * (Mathf.Cos(Mathf.PI * t / d) - 1) + b;
        }
    }

    public static float GetAngleFromVector(Vector3 inputVector)
    {
        // The zero vector returns 0 before LookRotation is reached.
        if (Equals(inputVector, Vector3.zero))
        {
            return 0;
        }

        Quaternion rotation = Quaternion.LookRotation(inputVector);
        Vector3 eulerAngle = rotation.eulerAngles;

        float angle;

        // Euler x is in the 0 to 360 range, so the mirrored case can go negative. For example,
        // x=300 with z at 180 gives -120, which is wrapped to 240 below.
        if (eulerAngle.z < 90)
        {
            angle = eulerAngle.x;
        }
        else
        {
            angle = 180 - eulerAngle.x;
        }

        if (angle < 0)
        {
            angle = 360 + angle;
        }
        return angle;
    }

    /// <summary>
    /// Control the rotation of rotateTrans in an expected 2D direction, withLerp control whether in an smoothly progress
    /// </summary>
    public static void RotateToDirection(Transform rotateTrans, Vector3 inputDirection, float speed, float offsetAngle = 0, bool withLerp = true)
    {
        // Zero and exactly up directions leave the transform's rotation unchanged.
        if ((inputDirection == Vector3.zero) || inputDirection == Vector3.up)
        {
            return;
        }

        // Vector3.forward is the up hint, and the extra turn about Z by offsetAngle-90 lets
        // callers shift which local axis faces the direction.
        Quaternion rotation = Quaternion.LookRotation(inputDirection, Vector3.forward) * Quaternion.AngleAxis(offsetAngle - 90, Vector3.forward);
        rotation.x = 0;
        rotation.y = 0;

        if (withLerp)
        {
            // Slerp clamps its factor to 1, so each call covers a fraction of the remaining turn.
            // For example, speed 5 at 60 fps covers about 0.083 per frame, so this has to be
            // called every frame to converge.
            rotateTrans.rotation = Quaternion.Slerp(rotateTrans.rotation, rotation, Time.deltaTime * speed);

        }
        else
        {
            rotateTrans.rotation = rotation;
        }
    }

    public static Vector3 RandomCircle(Vector3 center, float radius, float angle)
    {
        Vector3 pos;
        // Angle 0 gives the point directly above center on +y, and larger angles move clockwise in
        // the XY plane. For example, radius 2 at angle 90 gives center plus (2, 0); z is kept from
        // center.
        pos.x = center.x + radius * Mathf.Sin(angle * Mathf.Deg2Rad);
        pos.y = center.y + radius * Mathf.Cos(angle * Mathf.Deg2Rad);
        pos.z = center.z;
        return pos;
    }

    /// <summary>
    /// Convert a radian value to a Vector2
    /// </summary>
    public static Vector2 RadianToVector2(float radian)
    {
        // Returns a unit vector measured counterclockwise from +x, so pi/2 gives (0, 1).
        return new Vector2(Mathf.Cos(radian), Mathf.Sin(radian));
    }

    /// <summary>
    /// convert a degree value to a Vector2
    /// </summary>
    public static Vector2 DegreeToVector2(float degree)
    {
        // For example, 90 degrees gives about (0, 1). This differs from RandomCircle, which
        // measures angles clockwise from +y.
        return RadianToVector2(degree * Mathf.Deg2Rad);
    }

}
