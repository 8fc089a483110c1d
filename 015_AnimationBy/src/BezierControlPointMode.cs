/*
 * Lists the three modes a Bezier control point can take: free, aligned or mirrored.
 */
using UnityEngine;

public enum BezierControlPointMode
{
	Free,
	Aligned,
	Mirrored
}
