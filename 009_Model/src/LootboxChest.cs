using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Chest UI element. OnOpenEvent passes the chest itself, so one handler can serve several chests.
/// </summary>
public class LootboxChest : MonoBehaviour
{
    [SerializeField]
    private Animator m_previewAmin = null;
    [SerializeField]
    private RectTransform m_giftRoot = null;
    [SerializeField]
    private GameObject m_chestDummy = null;
    [SerializeField]
    private ParticleSystem m_openFx = null;
    private Coroutine m_showPreviewCoroutine = null;
    private bool m_isClosed = false;
    /// <summary>
    /// A captured position, kept apart from the live transform position.
    /// </summary>
    private Vector3 m_startPosition;

    public event Action<LootboxChest> OnOpenEvent;

    public RectTransform GiftRoot => null;
    public bool IsClosed => false;
    public bool IsPreview => false;

    public void OnClick()
    {
    }

    public void OpenChest()
    {
    }

    public void ChangeChestVisible(bool isVisible, bool showAnim = false)
    {
    }

    public void ShowPreviewAnim(Transform target)
    {
    }

    /// <summary>
    /// Runs as a coroutine; m_showPreviewCoroutine holds its handle so a running preview can be
    /// found.
    /// </summary>
    private IEnumerator ShowPreviewAnimCoroutime(Vector3 target, float speed)
    {
        return null;
    }
}
