/*
 * Page selector built from a layout group's children. Setup activates one child per page, collects
 * their button controllers and listens to them. A click selects that button and raises its page
 * index, while SelectionButton lets callers move the selection without raising the event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PaginatorUIWidget : MonoBehaviour
{
    [SerializeField]
    protected LayoutGroup m_ButtonsLayoutGroup;

    private List<PaginatorButtonUIController> m_PaginatorButtonUIControllers;

    private int m_CurrentSelectedButtonIndex;

    public event Action<int> OnPaginatorPageClickedEvent;


    /// <summary>
    /// Shows one button a page, the first selected.
    /// </summary>
    public void Setup(int pagesCount)
    {
        // Cells beyond pagesCount are deactivated, so only the active ones, in child order, become
        // the page list.
        m_ButtonsLayoutGroup.SetupCellsCount(pagesCount);
        m_PaginatorButtonUIControllers = m_ButtonsLayoutGroup.GetActiveCells()
            .Select(cell => cell.GetComponent<PaginatorButtonUIController>()).ToList();
        m_CurrentSelectedButtonIndex = 0;
        for (var index = 0; index < m_PaginatorButtonUIControllers.Count; index++)
        {
            var button = m_PaginatorButtonUIControllers[index];
            // Unsubscribing first avoids a second handler when Setup is called again with the same
            // buttons.
            button.OnPaginatorButtonClickEvent -= OnPaginatorButtonClicked;
            button.OnPaginatorButtonClickEvent += OnPaginatorButtonClicked;
            button.Setup(index == m_CurrentSelectedButtonIndex);
        }
    }

    public void SelectionButton(int pageIndex)
    {
        // The check skips deselecting when no button holds the stored index, as after Setup with
        // zero pages.
        if (m_CurrentSelectedButtonIndex < m_PaginatorButtonUIControllers.Count)
            m_PaginatorButtonUIControllers[m_CurrentSelectedButtonIndex].SetSelection(false);
        m_CurrentSelectedButtonIndex = pageIndex;
        m_PaginatorButtonUIControllers[pageIndex].SetSelection(true);
    }

    #region Paginator Button Callbacks

    private void OnPaginatorButtonClicked(PaginatorButtonUIController paginatorButtonUIController)
    {
        var pageIndex = m_PaginatorButtonUIControllers.IndexOf(paginatorButtonUIController);
        SelectionButton(pageIndex);
        OnPaginatorPageClickedEvent?.Invoke(pageIndex);
    }

    #endregion
}
