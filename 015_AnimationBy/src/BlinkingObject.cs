using UnityEngine;

/// <summary>
/// An object that blinks while its module's blinking logic is in a blinking period.
/// </summary>
public class BlinkingObject : MonoBehaviour
{
    public bool IsBlinking { get; private set; }

    public void SetBlinking(bool isBlinking)
    {
        IsBlinking = isBlinking;
    }
}
