using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The reward item's panel: it shows how much the reward holds, and a tap on its button takes it.
/// </summary>
public class PeriodicRewardPanel : MonoBehaviour
{
    [SerializeField]
    private Button m_button;
    [SerializeField]
    private TMP_Text m_rewardCount;

    public Button Button => m_button;

    public void SetRewardCount(int count)
    {
        m_rewardCount.text = count.ToString();
    }
}
