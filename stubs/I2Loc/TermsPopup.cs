// I2 Localization's TermsPopup (I2.Loc): attribute only (an editor term picker).
using UnityEngine;

namespace I2.Loc
{
	public class TermsPopup : PropertyAttribute
	{
		public TermsPopup(string filter = null) => Filter = filter;

		public string Filter { get; }
	}
}
