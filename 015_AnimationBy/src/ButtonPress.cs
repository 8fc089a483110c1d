using UnityEngine;

public class ButtonPress : MonoBehaviour
{
    [SerializeField] private GameObject normalState;
    [SerializeField] private GameObject pressedState;

    /// <summary>
    /// Exactly one of the two state objects is active at a time.
    /// </summary>
    public void SetPressedState(bool pressed)
    {
        normalState.SetActive(!pressed);
        pressedState.SetActive(pressed);
    }
}
