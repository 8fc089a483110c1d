// Lean Touch's LeanSelectable: plain stand-in; no finger selects a selectable, the project having no LeanSelect.
using UnityEngine;

namespace Lean.Touch
{
	public class LeanSelectable : MonoBehaviour
	{
		public bool IsSelectedBy(LeanFinger finger) => false;
	}
}
