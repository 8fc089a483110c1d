// Lean Touch's LeanSelectable: plain stand-in; a selectable is selected by the fingers listed in it.
using System.Collections.Generic;
using UnityEngine;

namespace Lean.Touch
{
	public class LeanSelectable : MonoBehaviour
	{
		public readonly List<LeanFinger> SelectingFingers = new List<LeanFinger>();

		public bool IsSelectedBy(LeanFinger finger) => SelectingFingers.Contains(finger);
	}
}
