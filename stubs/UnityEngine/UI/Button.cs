// UnityEngine.UI.Button: plain stand-in; a click (onClick.Invoke, as the host's tap does) runs its listeners.
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Button : Selectable
	{

		/// <summary>The button's target graphic, as the scene sets it.</summary>
		public Image image { get; set; }

		public Button.ButtonClickedEvent onClick { get; set; } = new Button.ButtonClickedEvent();

		public class ButtonClickedEvent : UnityEvent
		{
		}
	}
}
