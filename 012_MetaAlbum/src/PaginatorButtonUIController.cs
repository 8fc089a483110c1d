using System;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PaginatorButtonUIController : MonoBehaviour
{
    [SerializeField]
    protected Button m_Button;


    /// <summary>
    /// Passes the clicked button itself, so one handler shared by several buttons can tell which
    /// fired.
    /// </summary>
    public event Action<PaginatorButtonUIController> OnPaginatorButtonClickEvent;


    public void Setup(bool isSelected)
    {
    }

    public void SetSelection(bool isSelected)
    {
    }

    #region UI Callbacks

    private void OnPaginatorButtonClick()
    {
    }

    #endregion
}
