using UnityEngine;

public static class VectorExtension
{
	
	/// <summary>
	/// Takes three control points; t is the curve parameter.
	/// </summary>
	public static Vector3 GetBezierCurvePoint(Vector3 p0, Vector3 p1, Vector3 p2, float t)
	{
		float u = 1f - t;
		return u * u * p0 + 2f * u * t * p1 + t * t * p2;
	}

	/// <summary>
	/// A scale from a 2D one: x and y as given, z as x.
	/// </summary>
	public static Vector3 ToV3X(this Vector2 v) => new Vector3(v.x, v.y, v.x);

	/// <summary>
	/// How far a slide from the point to the other went, reversed: a slide to the left gives a
	/// positive value, which turns the bomb the way the finger goes.
	/// </summary>
	public static float ReverseDirection(this Vector2 from, Vector2 to) => from.x - to.x;
}
