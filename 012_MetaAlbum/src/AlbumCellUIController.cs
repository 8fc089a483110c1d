using System;
using UnityEngine;
using UnityEngine.UI;

public class AlbumCellUIController : MonoBehaviour
{
    [SerializeField] protected Image m_IconImage;
    [SerializeField] protected RectTransform m_EquipGroupRectTransform;
    [SerializeField] protected RectTransform m_BlockGroupRectTransform;
    [SerializeField] protected Button m_CellButton;
    [SerializeField] protected RectTransform m_SelectGroupRectTransform;
    [Header("Particle")]
    [SerializeField] protected ParticleSystem m_OpenItemParticleSystem;
    [SerializeField] protected ParticleSystem m_EqippedItemParticleSystem;

    public Button CellButton => m_CellButton;
    /// <summary>
    /// Private setters mean only this class changes these flags, through Setup or SetIsEquipped.
    /// </summary>
    public bool IsAvailable { get; private set; }
    public bool IsEquipped { get; private set; }

    /// <summary>
    /// The handler receives the clicked cell itself, so one handler can serve every cell.
    /// </summary>
    public event Action<AlbumCellUIController> OnCellClickEvent;

    /// <summary>
    /// Sets the icon and the unlocked and equipped state together in one call.
    /// </summary>
    public void Setup(Sprite iconSprite, bool isAvailable, bool isEquipped) { }

    public void PlayOpenFX() { }

    public void PlayEqippedFX() { }

    public void SetIsEquipped(bool isEquipped) { }

    public void SetIsSelected(bool isSelected) { }

    private void OnCellClicked() { }
}
