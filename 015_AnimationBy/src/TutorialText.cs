using UnityEngine;

/// <summary>
/// Tutorial text.
/// </summary>
public class TutorialText : TutorialObject
{
    [SerializeField] float duration;
    [SerializeField] MeshRenderer m_textMesh;

    /// <summary>
    /// This only calls the base Awake. The mesh must already be assigned here, because Awake passes
    /// GetComponent&lt;MeshRenderer&gt;() to the fast show or hide.
    /// </summary>
    private void Awake()
    {
        base.Awake();
    }

    /// <summary>
    /// Show text object.
    /// </summary>
    public void Show()
    {
        ShowText(m_textMesh, duration);
    }

    /// <summary>
    /// Hide text object.
    /// </summary>
    public void Hide()
    {
        HideText(m_textMesh, duration);
    }


    /// <summary>
    /// In the editor, new text starts hidden and uses this object's MeshRenderer.
    /// </summary>
    private void Reset()
    {
        showOnStart = false;
        m_textMesh = GetComponent<MeshRenderer>();
    }
}
