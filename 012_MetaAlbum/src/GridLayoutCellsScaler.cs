using TMPro;
using UISpriteRenderer;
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

    public void SetupCellsCount(int pageCellsCount)
    {
    }
}
