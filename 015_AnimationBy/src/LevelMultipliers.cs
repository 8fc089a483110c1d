using UnityEngine;

/// <summary>The coin multipliers a level's result offers through a rewarded ad, one a try.</summary>
public class LevelMultipliers : ScriptableObject
{
    [SerializeField] private int[] m_multipliers = { 2, 3, 5 };

    public int GetMultiplier(int tryIndex) => m_multipliers[Mathf.Clamp(tryIndex, 0, m_multipliers.Length - 1)];
}
