using TMPro;
using UnityEngine;

public class SlotMachineItem : MonoBehaviour
{
    [SerializeField] private TMP_Text m_text;
    [SerializeField] private SpriteRenderer m_icon;

    public int Id { get; private set; }

    /// <summary>Shows the item: its id as text and its icon.</summary>
    public void Initialize(SlotMachineConfig.SlotItem item)
    {
        Id = item.Id;
        m_text.text = item.Id.ToString();
        m_icon.sprite = item.Icon;
    }
}
