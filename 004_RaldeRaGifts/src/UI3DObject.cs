using DG.Tweening;
using TMPro;
using UnityEngine;

/// <summary>
/// A 3D object shown in the UI: its target holds the reward model that is shown.
/// </summary>
public class UI3DObject : MonoBehaviour
{
    [SerializeField]
    private Transform m_TargetObject;

    public Transform TargetObject => m_TargetObject;

    public LightCaseConfig lightCaseConfig;

    [SerializeField]
    private TMP_Text m_coinsText;

    [SerializeField]
    private float m_coinsEffectDuration = 1f;

    private Tweener m_coinsTweener;

    private int m_coinsEffectEnd;

    /// <summary>
    /// The victory's coins count up from the first amount to the second.
    /// </summary>
    public void StartCoinEffectVictory(int from, int to)
    {
        m_coinsEffectEnd = to;
        m_coinsText.text = from.ToString();
        float coins = from;
        m_coinsTweener = DOTween.To(() => coins, value =>
        {
            coins = value;
            m_coinsText.text = Mathf.RoundToInt(value).ToString();
        }, to, m_coinsEffectDuration);
    }

    /// <summary>
    /// The count stops at its end amount.
    /// </summary>
    public void StopCoinEffectVictory()
    {
        if (m_coinsTweener == null)
            return;
        m_coinsTweener.Kill();
        m_coinsTweener = null;
        m_coinsText.text = m_coinsEffectEnd.ToString();
    }

    /// <summary>
    /// Hides the shown model.
    /// </summary>
    public void DisableObjects()
    {
        m_TargetObject.gameObject.SetActive(false);
    }
}
