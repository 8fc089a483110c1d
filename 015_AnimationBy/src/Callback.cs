using System;
using UnityEngine;

/// <summary>
/// A callback the Snap Kit plugin calls with its message, handed on to the action.
/// </summary>
public class Callback : AndroidJavaProxy
{
	private readonly Action<string> m_action;

	public Callback(Action<string> action) : base("SnapKitPlugin$Callback")
	{
		m_action = action;
	}

	public void onEvent(string message)
	{
		m_action(message);
	}
}
