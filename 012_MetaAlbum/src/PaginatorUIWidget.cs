using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PaginatorUIWidget : MonoBehaviour
{
    [SerializeField]
    protected LayoutGroup m_ButtonsLayoutGroup;

    private List<PaginatorButtonUIController> m_PaginatorButtonUIControllers;

    private int m_CurrentSelectedButtonIndex;

    /// <summary>
    /// Carries a page index rather than a button, so subscribers never deal with button
    /// controllers.
    /// </summary>
    public event Action<int> OnPaginatorPageClickedEvent;


    public void Setup(int pagesCount)
    {
    }

    public void SelectionButton(int pageIndex)
    {
    }

    #region Paginator Button Callbacks

    private void OnPaginatorButtonClicked(PaginatorButtonUIController paginatorButtonUIController)
    {
    }

    #endregion
}
