/*
 * Evaluates quadratic and cubic Bezier curves and their first derivatives. The point functions
 * clamp t to [0,1], while the derivative functions use t as given. For example, a quadratic curve
 * at t = 0.5 gives 0.25·p0 + 0.5·p1 + 0.25·p2.
 */
using UnityEngine;

public static class Bezier
{
    public static Vector3 GetPoint(Vector3 p0, Vector3 p1, Vector3 p2, float t)
    {
        t = Mathf.Clamp01(t);
        float oneMinusT = 1f - t;

        return
            oneMinusT * oneMinusT * p0 +
            2f * oneMinusT * t * p1 +
            t * t * p2;
    }

    
    public static Vector3 GetFirstDerivative(Vector3 p0, Vector3 p1, Vector3 p2, float t)
    {
        return 2f * (1f - t) * (p1 - p0) + 2f * t * (p2 - p1);
    }

    public static Vector3 GetPoint(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
    {
        t = Mathf.Clamp01(t);
        float oneMinusT = 1f - t;
        return
            oneMinusT * oneMinusT * oneMinusT * p0 +
            3f * oneMinusT * oneMinusT * t * p1 +
            3f * oneMinusT * t * t * p2 +
            t * t * t * p3;
    }
    
    public static Vector3 GetFirstDerivative(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
    {
        // Derivative of the cubic form; at t = 0 it reduces to 3·(p1 − p0), the direction leaving
        // p0.
        return 3f * Mathf.Pow((1f - t), 2) * (p1 - p0) +
               6f * (1f - t) * t * (p2 - p1) + 3f * Mathf.Pow(t, 2) * (p3 - p2);
    }
}
