using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Plays named macros: each name runs the actions set for it in the inspector.
/// </summary>
public class MacroCommandController : MonoBehaviour
{
	[Serializable]
	public class Macro
	{
		public string m_name;
		public UnityEvent m_actions = new UnityEvent();
	}

	[SerializeField]
	private List<Macro> m_macros = new List<Macro>();

	public void Play(string macroName)
	{
		Debug.Log("Play macro " + macroName);
		foreach (Macro macro in m_macros)
		{
			if (macro.m_name == macroName)
				macro.m_actions.Invoke();
		}
	}
}
