/*
 * Each frame, destroys its own game object once it has no child shown in the hierarchy; children
 * flagged HideInHierarchy don't count.
 */
using System;
using UnityEngine;

public class CFX_AutodestructWhenNoChildren : MonoBehaviour
{
	private void Update()
	{
		bool hasVisibleChild = false;
		foreach (Transform transform in base.transform)
		{
			if (!(transform == null))
			{
				if (!transform.hideFlags.HasFlag(HideFlags.HideInHierarchy))
				{
					hasVisibleChild = true;
				}
			}
		}
		if (!hasVisibleChild)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}
}
