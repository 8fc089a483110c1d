/*
 * Shows one segment of a progression bar, with a level number label and an icon that switches
 * between an active sprite and a defused sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProgressionBarSegment : MonoBehaviour
{
    [SerializeField] private GameObject m_defusedIcon;
    [SerializeField] private Sprite m_defusedSprite;
    [SerializeField] private Sprite m_activeSprite;
    [SerializeField] private Text m_segmentLevel;
    [SerializeField] private Image m_icon;

    public void SetLevel(int level)
    {
        // SetLevel works without a label, but SetActive and SetDefused need both m_segmentLevel
        // and m_icon to be assigned.
        if (m_segmentLevel)
        {
            m_segmentLevel.text = level.ToString();
        }
    }

    public void SetActive()
    {
        m_segmentLevel.enabled = true;
        m_icon.sprite = m_activeSprite;
        m_icon.enabled = true;
    }

    public void SetDefused()
    {
        m_segmentLevel.enabled = false;
        m_icon.sprite = m_defusedSprite;
        m_icon.enabled = true;
    }
}
