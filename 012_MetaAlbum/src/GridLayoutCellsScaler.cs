using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds a GridLayoutGroup and the cell count it fits, and exposes both read-only.
/// </summary>
public class GridLayoutCellsScaler : MonoBehaviour
{
    [SerializeField]
    protected GridLayoutGroup m_GridLayout;

    [SerializeField]
    protected int m_CellsCount;

    private int m_LastCellsCount;

    [SerializeField]
    protected Vector2 m_SpacingMin;


    public GridLayoutGroup GridLayout => m_GridLayout;

    public int CellsCount => m_CellsCount;

    public void ResetupCellSize()
    {
        SetupCellsCount(m_LastCellsCount);
    }

    /// <summary>
    /// Fits m_CellsCount square cells across the grid's width with at least m_SpacingMin between them;
    /// a page with fewer cells spreads them over the width.
    /// </summary>
    public void SetupCellsCount(int pageCellsCount)
    {
        m_LastCellsCount = pageCellsCount;
        var width = ((RectTransform) m_GridLayout.transform).rect.width;
        var cellSize = (width - m_SpacingMin.x * (m_CellsCount - 1)) / m_CellsCount;
        var columns = Mathf.Clamp(pageCellsCount, 1, m_CellsCount);
        var spacingX = columns > 1 ? (width - cellSize * columns) / (columns - 1) : m_SpacingMin.x;
        m_GridLayout.cellSize = new Vector2(cellSize, cellSize);
        m_GridLayout.spacing = new Vector2(spacingX, m_SpacingMin.y);
    }
}
