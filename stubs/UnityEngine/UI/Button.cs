// UnityEngine.UI.Button: plain stand-in; a click (onClick.Invoke, as the host's tap does) runs its listeners.
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Button : MonoBehaviour
	{
		public bool interactable { get; set; } = true;

		public Button.ButtonClickedEvent onClick { get; set; } = new Button.ButtonClickedEvent();

		public class ButtonClickedEvent : UnityEvent
		{
		}
	}
}
