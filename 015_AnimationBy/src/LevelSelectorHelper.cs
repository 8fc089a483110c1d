/*
 * Sets a level button's icon, background sprite and clickability from whether the level is enabled
 * and completed.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectorHelper : MonoBehaviour
{
    public Image buttonImage;
    public Button levelButton; 
    public TextMeshProUGUI levelId;

    [SerializeField]
    private Image icon;

    [SerializeField]
    private Sprite enabledIconSprite;

    [SerializeField]
    private Sprite disabledIconSprite;

    [SerializeField]
    private Sprite completedIconSprite;

    [SerializeField]
    private Sprite normalButton;

    [SerializeField]
    private Sprite completedButton;
    
    [SerializeField]
    private Sprite disabledButton;

    public void SetButtonImage(bool completed)
    {
        buttonImage.sprite = completed ? completedButton : normalButton;
    }

    public void SetEnabled(bool enabled, bool completed)
    {
        // Enabled and not completed gives the enabled icon, normal button and a clickable button;
        // completed but disabled gives the disabled icon and button, still clickable; neither
        // gives the disabled icon, normal button and no click.
        icon.sprite = enabled ? (completed ? completedIconSprite : enabledIconSprite) : disabledIconSprite;
        levelButton.interactable = enabled || completed;
        buttonImage.sprite = completed ? (enabled ? completedButton : disabledButton) : normalButton;
    }
}
