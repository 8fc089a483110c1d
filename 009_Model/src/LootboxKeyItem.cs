using System.Collections;
using UnityEngine;

/// <summary>
/// One key slot in the panel, with separate active and inactive visuals.
/// </summary>
public class LootboxKeyItem : MonoBehaviour
{
    [SerializeField]
    private GameObject m_activeDummy = null;
    [SerializeField]
    private GameObject m_inactiveDummy = null;
    [SerializeField]
    private ParticleSystem m_increaseFX = null;
    /// <summary>
    /// Handle to the running fx coroutine, so StopFxCoroutine can target it.
    /// </summary>
    private Coroutine m_fxCoroutine = null;
    private bool m_isActive = false;

    public bool IsActive => false;

    public void SetActive(bool isActive)
    {
    }

    public void ShowFx(float delay = 0f)
    {
    }

    /// <summary>
    /// Unity stops coroutines when their object is disabled, so a stored handle may no longer be
    /// running after this.
    /// </summary>
    private void OnDisable()
    {
    }

    private IEnumerator ShowFxCoroutine(float delay)
    {
        return null;
    }

    private void StopFxCoroutine()
    {
    }
}
