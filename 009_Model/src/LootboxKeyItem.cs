/*
 * Shows one key slot as filled or empty by swapping two objects, and can play a pickup effect
 * after an optional delay; IsActive reports the last state set.
 */
using System.Collections;
using UnityEngine;

public class LootboxKeyItem : MonoBehaviour
{
    [SerializeField]
    private GameObject m_activeDummy = null;
    [SerializeField]
    private GameObject m_inactiveDummy = null;
    [SerializeField]
    private ParticleSystem m_increaseFX = null;
    private Coroutine m_fxCoroutine = null;
    private bool m_isActive = false;

    public bool IsActive => m_isActive;

    public void SetActive(bool isActive)
    {
        m_isActive = isActive;
        m_activeDummy.SetActive(isActive);
        m_inactiveDummy.SetActive(!isActive);
    }

    public void ShowFx(float delay = 0f)
    {
        // Stopping first makes a repeated call restart the delay instead of playing the effect
        // twice.
        StopFxCoroutine();
        m_fxCoroutine = StartCoroutine(ShowFxCoroutine(delay));
    }

    private void OnDisable()
    {
        // A pending effect is cancelled and its handle cleared when the slot is disabled.
        StopFxCoroutine();
    }

    private IEnumerator ShowFxCoroutine(float delay)
    {
        yield return new WaitForSeconds(delay);
        m_increaseFX.Play();
        m_fxCoroutine = null;
    }

    private void StopFxCoroutine()
    {
        if (m_fxCoroutine != null)
        {
            StopCoroutine(m_fxCoroutine);
            m_fxCoroutine = null;
        }
    }
}
