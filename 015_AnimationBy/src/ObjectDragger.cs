/*
 * Stores a screen point and an offset for Unity's mouse-down and mouse-drag callbacks.
 */
using UnityEngine;

public class ObjectDragger : MonoBehaviour
{
	private Vector3 screenPoint;

	private Vector3 offset;

	private void OnMouseDown()
	{
	}

	private void OnMouseDrag()
	{
	}
}
