/*
 * Perk asset whose description joins a total passive income label with its multiplier. Its menu
 * order of 0 lists it before the cashbox perk.
 */
using UnityEngine;

namespace RaldeRa.Workshop
{
    [CreateAssetMenu(fileName = nameof(IncreaseTotalPassiveIncomePerkConfig), menuName = "Configs/Perks/IncreaseTotalPassiveIncomePerkConfig", order = 0)]
    public class IncreaseTotalPassiveIncomePerkConfig : LevelSkinPerkConfig
    {
        [SerializeField] 
        private float currencyMultiplier;
        public override string Description => $"total_passive_income x{currencyMultiplier}";
    }
}
