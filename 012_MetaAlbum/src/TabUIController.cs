using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tab with separate active and inactive visual groups; only the active group's button is exposed.
/// </summary>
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


    /// <summary>
    /// Sends the tab itself so one handler can serve every tab.
    /// </summary>
    public event Action<TabUIController> OnTabButtonClickEvent;

    public void Setup(Sprite sprite, bool isSelected)
    {
    }

    public void SetTabSelection(bool isSelected)
    {
    }

    #region Button

    private void OnTabButtonClick()
    {
    }                

    #endregion

}
