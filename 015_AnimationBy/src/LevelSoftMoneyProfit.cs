using UnityEngine;

/// <summary>The coins a level pays: a base and a share more for each level.</summary>
public class LevelSoftMoneyProfit : ScriptableObject
{
    [SerializeField] private double m_baseProfit = 100;
    [SerializeField] private double m_profitPerLevel = 10;

    public double GetProfit(int level) => m_baseProfit + m_profitPerLevel * (level - 1);
}
