using System;
using UnityEngine;

public class CFX_AutodestructWhenNoChildren : MonoBehaviour
{
	private void Update()
	{
		bool flag = false;
		foreach (object obj in base.transform)
		{
			Transform transform = (Transform)obj;
			if (!(transform == null))
			{
				// Children hidden in the hierarchy do not count, so an object with only hidden
				// children is destroyed.
				if (!transform.hideFlags.HasFlag(HideFlags.HideInHierarchy))
				{
					flag = true;
				}
			}
		}
		if (!flag)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}
}
