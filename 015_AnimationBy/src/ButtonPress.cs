/*
 * Shows either the normal or the pressed object and raises OnPressed or OnReleased to match the
 * new state.
 */
using UnityEngine;
using UnityEngine.Events;

public class ButtonPress : MonoBehaviour
{
    [SerializeField] private GameObject normalState;
    [SerializeField] private GameObject pressedState;

    public UnityEvent OnPressed = new UnityEvent();
    public UnityEvent OnReleased = new UnityEvent();

    public void SetPressedState(bool pressed)
    {
        normalState.SetActive(!pressed);
        pressedState.SetActive(pressed);
        (pressed ? OnPressed : OnReleased).Invoke();
    }
}
