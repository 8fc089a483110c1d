/*
 * Holds a help title, text, message type and lock flag for the inspector; runs in edit mode.
 */
using System;
using UnityEngine;

[ExecuteInEditMode]
public class CFX_InspectorHelp : MonoBehaviour
{
	public bool Locked;

	public string Title;

	public string HelpText;

	public int MsgType;

	[ContextMenu("Unlock Object")]
	private void Unlock()
	{
	}
}
