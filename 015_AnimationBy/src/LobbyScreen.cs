/*
 * Lobby view that forwards its skins and play button clicks to assignable Action callbacks, and
 * shows or hides itself while reporting closes through OnScreenClosed. The button listeners exist
 * only while the object is enabled.
 */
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
        // Listeners are added on each enable and removed in OnDisable, so a click never runs its
        // callback twice after re-enabling; the callbacks are read at click time, so they can be
        // set after enabling.
        skinsButton.onClick.AddListener(() => OnSkinsButtonClick?.Invoke());
        playButton.onClick.AddListener(() => OnPlayButtonClick?.Invoke());
    }

    private void OnDisable()
    {
        // RemoveAllListeners clears every listener added from script, including any that other
        // classes added.
        skinsButton.onClick.RemoveAllListeners();
        playButton.onClick.RemoveAllListeners();
    }

    /// <summary>
    /// Turning it off before on restarts the effect even if it is already active.
    /// </summary>
    /// <summary>The lobby shows, its appear effect with it when animated.</summary>
    public void Open(bool isAnimate)
    {
        gameObject.SetActive(true);
        if (isAnimate)
            ShowAppearEffect();
    }

    public void Close(bool isAnimate)
    {
        // Deactivation comes before the callback, so handlers already see the lobby inactive.
        gameObject.SetActive(false);
        OnScreenClosed?.Invoke();
    }

    /// <summary>The lobby's data: the skins button's notification shows while the skins panel is unseen.</summary>
    public void SetData()
    {
        SkinsButtonNotificationIconEnabled = !SkinsPanelView.IsSkinsPanelOpened;
    }

    public void DoOnLobbyShow()
    {
        coinsPanelView.gameObject.SetActive(true);
    }

    public void ShowAppearEffect()
    {
        appearEffect.SetActive(false);
        appearEffect.SetActive(true);
    }

    public void SetUiVisibility(bool visibility)
    {
        // Works only when OnScreenClosed is set: then the skins panel is marked unopened and the
        // callback runs.
        Action action = OnScreenClosed;
        Debug.Log("Lobby on screen click on active");
        if (action != null)
        {
            SkinsPanelView.IsSkinsPanelOpened = false;
            action();
        }
    }
}
