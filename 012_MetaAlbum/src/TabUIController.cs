/*
 * One tab with an active and an inactive group that share the same sprite; one group is shown and
 * the other hidden, and the button raises an event carrying this tab.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TabUIController : MonoBehaviour
{
    [SerializeField]
    [Header("NoActiveGroup")]
    protected RectTransform m_NoactiveGroupRectTransform;

    [SerializeField]
    private Image _noActiveImage;

    [SerializeField]
    [Header("ActiveGroup")]
    protected RectTransform m_ActiveGroupRectTransform;

    [SerializeField]
    private Image _activeImage;

    [SerializeField]
    protected Button m_ActiveGroupButton;

    public Button ActiveGroupButton => m_ActiveGroupButton;


    public event Action<TabUIController> OnTabButtonClickEvent;

    public void Setup(Sprite sprite, bool isSelected)
    {
        _activeImage.sprite = sprite;
        _noActiveImage.sprite = sprite;
        // Removing before adding keeps a single listener across repeated Setup calls.
        m_ActiveGroupButton.onClick.RemoveListener(OnTabButtonClick);
        m_ActiveGroupButton.onClick.AddListener(OnTabButtonClick);
        SetTabSelection(isSelected);
    }

    public void SetTabSelection(bool isSelected)
    {
        // The two groups are toggled oppositely, so selecting shows the active group and hides the
        // inactive one.
        m_ActiveGroupRectTransform.gameObject.SetActive(isSelected);
        m_NoactiveGroupRectTransform.gameObject.SetActive(!isSelected);
    }

    #region Button

    private void OnTabButtonClick()
    {
        OnTabButtonClickEvent?.Invoke(this);
    }                

    #endregion

}
