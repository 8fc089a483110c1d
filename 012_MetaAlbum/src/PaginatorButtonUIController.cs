/*
 * Wraps one page button: Setup wires its click, which is raised as an event carrying this button,
 * and sets whether it shows as the selected page.
 */
using System;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PaginatorButtonUIController : MonoBehaviour
{
    [SerializeField]
    protected Button m_Button;


    public event Action<PaginatorButtonUIController> OnPaginatorButtonClickEvent;


    public void Setup(bool isSelected)
    {
        // Removing before adding keeps a single listener when Setup runs again on the same button.
        m_Button.onClick.RemoveListener(OnPaginatorButtonClick);
        m_Button.onClick.AddListener(OnPaginatorButtonClick);
        SetSelection(isSelected);
    }

    /// <summary>
    /// The button of the page shown is not clickable.
    /// </summary>
    public void SetSelection(bool isSelected)
    {
        m_Button.interactable = !isSelected;
    }

    #region UI Callbacks

    private void OnPaginatorButtonClick()
    {
        OnPaginatorButtonClickEvent?.Invoke(this);
    }

    #endregion
}
