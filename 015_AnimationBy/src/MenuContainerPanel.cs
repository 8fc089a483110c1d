using UnityEngine;

/// <summary>A panel of the menu that closes when a level is played.</summary>
public class MenuContainerPanel : MonoBehaviour
{
    public void CloseGameMenu()
    {
        gameObject.SetActive(false);
    }

    public void ReverseAnimationWorkshopPanel(float duration)
    {
        gameObject.SetActive(false);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
