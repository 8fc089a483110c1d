using TMPro;
using UnityEngine;

public class SlotMachineItem : MonoBehaviour
{
    /// <summary>
    /// Initialize is empty, so these references and Id are never set here.
    /// </summary>
    [SerializeField] private TMP_Text m_text;
    [SerializeField] private SpriteRenderer m_icon;

    public int Id { get; private set; }

    public void Initialize(SlotMachineConfig.SlotItem item)
    {
        
    }
}
