using System;
using UI.Views.Panels;
using UnityEngine;
using UnityEngine.UI;

public class LobbyScreen : MonoBehaviour
{
    [SerializeField]
    private Button skinsButton;

    [SerializeField]
    private Button playButton;

    [SerializeField]
    private Image skinsButtonNotificationIcon;

    [SerializeField]
    private CoinsPanelView coinsPanelView;

    [SerializeField]
    private GameObject  appearEffect;

    public Action OnSkinsButtonClick { get; set; }

    public Action OnPlayButtonClick { get; set; }

    public Action OnScreenClosed { get; set; }

    public bool SkinsButtonNotificationIconEnabled
    {
        get
        {
            return skinsButtonNotificationIcon.gameObject.activeSelf;
        }
        set
        {
            skinsButtonNotificationIcon.gameObject.SetActive(value);
        }
    }
    
    private void OnEnable()
    {
        skinsButton.onClick.AddListener(() => OnSkinsButtonClick?.Invoke());
        playButton.onClick.AddListener(() => OnPlayButtonClick?.Invoke());
    }

    private void OnDisable()
    {
        skinsButton.onClick.RemoveAllListeners();
        playButton.onClick.RemoveAllListeners();
    }

    /// <summary>
    /// Turning it off before on restarts the effect even if it is already active.
    /// </summary>
    public void ShowAppearEffect()
    {
        appearEffect.SetActive(false);
        appearEffect.SetActive(true);
    }

    /// <summary>
    /// The visibility argument is not read. The skins panel is marked closed only when a close
    /// handler is attached.
    /// </summary>
    public void SetUiVisibility(bool visibility)
    {
        Action action = OnScreenClosed;
        Debug.Log("Lobby on screen click on active");
        if (action != null)
        {
            SkinsPanelView.IsSkinsPanelOpened = false;
            action();
        }
    }
}
