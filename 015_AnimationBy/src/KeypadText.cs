using UnityEngine;

/// <summary>The keypad's display: shows the entered input on its text mesh.</summary>
public class KeypadText : MonoBehaviour
{
    public void UpdateText(string text) => GetComponent<TextMesh>().text = text;
}
