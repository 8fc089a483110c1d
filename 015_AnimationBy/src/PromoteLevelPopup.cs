using System;
using DG.Tweening;
using TMPro;
using UnityEngine;

/// <summary>
/// The promoted level's popup: it shows the level's main gift and its skinned gift (side by side when the
/// player plays skinned levels too) while the bomb flies away; closing it tells OnClosed.
/// </summary>
public class PromoteLevelPopup : Popup
{
    [SerializeField] private TMP_Text m_mainGiftText;
    [SerializeField] private TMP_Text m_skinnedGiftText;

    public Transform FlyingObject { get; set; }

    public Tweener FlyingObjectDisappearanceTween { get; set; }

    public event Action OnClosed;

    private void OnEnable()
    {
        OnPopupClosedEvent += () => OnClosed?.Invoke();
    }

    public void InitializeDefault(string mainGift, string skinnedGift)
    {
        m_mainGiftText.text = mainGift;
        m_skinnedGiftText.gameObject.SetActive(false);
    }

    public void InitializeSkinnedHybrid(string mainGift, string skinnedGift)
    {
        m_mainGiftText.text = mainGift;
        m_skinnedGiftText.text = skinnedGift;
        m_skinnedGiftText.gameObject.SetActive(true);
    }
}
