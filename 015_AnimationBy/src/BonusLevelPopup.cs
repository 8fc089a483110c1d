using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The bonus level's win popup: it offers the level's tool, claimed through a rewarded ad or dismissed; either
/// closes it.
/// </summary>
public class BonusLevelPopup : Popup
{
    private const string AdPlacement = "bonus_level_tool";

    [SerializeField] private Button m_claimByAdButton;
    [SerializeField] private Button m_dismissButton;
    [SerializeField] private Transform m_toolPreview;

    public event Action OnClaimedToolByAdEvent;
    public event Action OnDismissedToolEvent;
    public event Action OnClaimedToolEvent;

    public Transform ToolPreview => m_toolPreview;

    private void Awake()
    {
        m_claimByAdButton.onClick.AddListener(OnClaimByAdClicked);
        m_dismissButton.onClick.AddListener(OnDismissClicked);
    }

    /// <summary>The handlers of a show go when it closes.</summary>
    private void OnDisable() => OnClaimedToolByAdEvent = OnDismissedToolEvent = OnClaimedToolEvent = null;

    private void OnClaimByAdClicked()
    {
        RaldetraAdsManagerProxy.TryShowRewardedVideo(null, null, () =>
        {
            OnClaimedToolByAdEvent?.Invoke();
            OnClaimedToolEvent?.Invoke();
            Close();
        }, null, AdPlacement);
    }

    private void OnDismissClicked()
    {
        OnDismissedToolEvent?.Invoke();
        Close();
    }
}
