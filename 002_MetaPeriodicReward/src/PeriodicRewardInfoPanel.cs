using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Opens on a taken reward to tell how much it gave; its close button closes it.
/// </summary>
public class PeriodicRewardInfoPanel : MonoBehaviour
{
    [SerializeField]
    private TMP_Text m_rewardCount;
    [SerializeField]
    private Button m_closeButton;

    public Button CloseButton => m_closeButton;

    public void Show(int count)
    {
        m_rewardCount.text = count.ToString();
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
