/*
 * Holds public minimum and maximum bounds for each of the X, Y and Z axes.
 */
using UnityEngine;

public class ObjectLimit : MonoBehaviour
{
	public float minX;

	public float maxX;

	public float minY;

	public float maxY;

	public float minZ;

	public float maxZ;

	private void Update()
	{
	}
}
