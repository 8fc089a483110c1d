/*
 * Shows one album item as a button cell: an icon plus overlay groups for locked, equipped and
 * selected states, with particle effects played on request. Setup fills the state and wires the
 * button, after which each click raises OnCellClickEvent with this cell so a listener can tell
 * which cell was pressed.
 */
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
    public bool IsAvailable { get; private set; }
    public bool IsEquipped { get; private set; }

    public event Action<AlbumCellUIController> OnCellClickEvent;

    public void Setup(Sprite iconSprite, bool isAvailable, bool isEquipped)
    {
        m_IconImage.sprite = iconSprite;
        IsAvailable = isAvailable;
        m_BlockGroupRectTransform.gameObject.SetActive(!isAvailable);
        SetIsEquipped(isEquipped);
        // Every Setup clears the selection highlight, whatever the cell showed before.
        SetIsSelected(false);
        // Removing first keeps a single listener when Setup runs again on the same cell, so one
        // click raises the event once.
        m_CellButton.onClick.RemoveListener(OnCellClicked);
        m_CellButton.onClick.AddListener(OnCellClicked);
    }

    public void PlayOpenFX() => m_OpenItemParticleSystem.Play();

    public void PlayEquippedFX() => m_EqippedItemParticleSystem.Play();

    public void SetIsEquipped(bool isEquipped)
    {
        IsEquipped = isEquipped;
        m_EquipGroupRectTransform.gameObject.SetActive(isEquipped);
    }

    public void SetIsSelected(bool isSelected) => m_SelectGroupRectTransform.gameObject.SetActive(isSelected);

    private void OnCellClicked() => OnCellClickEvent?.Invoke(this);
}
