// UnityEngine.UI.Selectable: plain stand-in; the base of the UI controls, with whether they take input.
namespace UnityEngine.UI
{
	public class Selectable : MonoBehaviour
	{
		public bool interactable { get; set; } = true;
	}
}
