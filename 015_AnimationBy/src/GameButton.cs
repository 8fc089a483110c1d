/*
 * Forwards the serialized Button's clicks, wired up in Start, to the subclass's
 * ButtonClickHandler.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class GameButton : MonoBehaviour
{
	[SerializeField] private Button _button;

	private void Start()
	{
		_button.onClick.AddListener(OnButtonClick);
	}

	private void OnButtonClick()
	{
		ButtonClickHandler();
	}

	protected abstract void ButtonClickHandler();
}
