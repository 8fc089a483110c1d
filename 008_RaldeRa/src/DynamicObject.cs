/*
 * Turns the object on only when the house level is in its serialized level list, so levels {2,4}
 * with house 4 activate it.
 */
using System.Collections.Generic;
using UnityEngine;

public class DynamicObject : MonoBehaviour
{
	public void Show(int houseLevel, int plotLevel)
	{
		this.m_houseRequires = (this.m_levels.FindIndex((int i) => i == houseLevel) > -1);
		this.Activate();
	}

	protected virtual void Activate()
	{
		gameObject.SetActive(m_houseRequires);
	}

	[SerializeField]
	private bool m_houseRequires;

	[SerializeField]
	private List<int> m_levels;
}
