/*
 * Drives one chest: shows or hides it, plays its open animation and effect, and runs a preview
 * that moves it toward a target and then snaps it back. The closed flag set by ChangeChestVisible
 * lets OnClick raise an open request until OpenChest clears it, and IsPreview reports whether a
 * preview coroutine is running.
 */
using System;
using System.Collections;
using UnityEngine;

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
    private const float PreviewSpeed = 1000f;
    private Coroutine m_showPreviewCoroutine = null;
    private bool m_isClosed = false;
    private Vector3 m_startPosition;

    public event Action<LootboxChest> OnOpenEvent;

    public RectTransform GiftRoot => m_giftRoot;
    public bool IsClosed => m_isClosed;
    public bool IsPreview => m_showPreviewCoroutine != null;

    private void Awake()
    {
        // Captured once, so every preview ends back at this spot, wherever the chest was when the
        // preview began.
        m_startPosition = transform.position;
    }

    /// <summary>
    /// A click on a closed chest asks to open it; whoever handles OnOpenEvent decides.
    /// </summary>
    public void OnClick()
    {
        if (m_isClosed)
        {
            OnOpenEvent?.Invoke(this);
        }
    }

    public void OpenChest()
    {
        m_isClosed = false;
        m_previewAmin.SetTrigger("Open");
        m_openFx.Play();
    }

    /// <summary>
    /// A chest shown is a closed chest, ready to be opened.
    /// </summary>
    public void ChangeChestVisible(bool isVisible, bool showAnim = false)
    {
        m_isClosed = isVisible;
        m_chestDummy.SetActive(isVisible);
        if (showAnim)
        {
            m_previewAmin.SetTrigger(isVisible ? "Show" : "Hide");
        }
    }

    public void ShowPreviewAnim(Transform target)
    {
        if (m_showPreviewCoroutine != null)
        {
            StopCoroutine(m_showPreviewCoroutine);
        }
        // Restarting replaces a running preview rather than running two movements on the same
        // transform.
        m_showPreviewCoroutine = StartCoroutine(ShowPreviewAnimCoroutine(target.position, PreviewSpeed));
    }

    private IEnumerator ShowPreviewAnimCoroutine(Vector3 target, float speed)
    {
        m_previewAmin.SetTrigger("Preview");
        while (transform.position != target)
        {
            // Moves at most speed times deltaTime each frame (1000 units per second at 0.02 s a
            // frame is 20 units) and lands exactly on the target when closer, which ends the loop.
            transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
            yield return null;
        }
        transform.position = m_startPosition;
        m_showPreviewCoroutine = null;
    }
}
