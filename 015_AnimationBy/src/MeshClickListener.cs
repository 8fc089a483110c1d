/*
 * When Unity reports a mouse press on this object's collider, a static event is raised carrying
 * the drawing last passed to SetColorWireDrawing, or null if none was passed.
 */
using System;
using Mechanics.DrawLightUp;
using UnityEngine;

public class MeshClickListener : MonoBehaviour
{
	public static event Action<ColorWireDrawing> EventMeshClicked;

	private ColorWireDrawing m_colorWireDrawing;

	public void SetColorWireDrawing(ColorWireDrawing colorWireDrawing)
	{
		m_colorWireDrawing = colorWireDrawing;
	}

	private void OnMouseDown()
	{
		EventMeshClicked?.Invoke(m_colorWireDrawing);
	}
}
