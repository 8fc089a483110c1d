using UnityEngine;

/// <summary>
/// A path of cubic Bezier curves joined end to start: points 0..3 are the first curve, 3..6 the next,
/// in the object's local space. Each joint's control points keep its mode.
/// </summary>
public class BezierSpline : MonoBehaviour
{
    [SerializeField] private Vector3[] points = { new Vector3(1f, 0f, 0f), new Vector3(2f, 0f, 0f), new Vector3(3f, 0f, 0f), new Vector3(4f, 0f, 0f) };
    [SerializeField] private BezierControlPointMode[] modes = { BezierControlPointMode.Free, BezierControlPointMode.Free };

    public int CurveCount => (points.Length - 1) / 3;

    /// <summary>The world point at t (0 the start, 1 the end of the whole path).</summary>
    public Vector3 GetPoint(float t)
    {
        int i = CurveIndex(ref t);
        return transform.TransformPoint(Bezier.GetPoint(points[i], points[i + 1], points[i + 2], points[i + 3], t));
    }

    public Vector3 GetVelocity(float t)
    {
        int i = CurveIndex(ref t);
        return transform.TransformPoint(Bezier.GetFirstDerivative(points[i], points[i + 1], points[i + 2], points[i + 3], t)) - transform.position;
    }

    public Vector3 GetDirection(float t) => GetVelocity(t).normalized;

    /// <summary>The first point of the curve that t falls on; t becomes the share along that curve.</summary>
    private int CurveIndex(ref float t)
    {
        if (t >= 1f)
        {
            t = 1f;
            return points.Length - 4;
        }
        t = Mathf.Clamp01(t) * CurveCount;
        int curve = (int)t;
        t -= curve;
        return curve * 3;
    }
}
