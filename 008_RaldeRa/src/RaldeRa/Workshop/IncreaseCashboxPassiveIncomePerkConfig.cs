/*
 * Perk asset whose description joins a cashbox passive income label with its serialized
 * multiplier, so a multiplier of 2 gives "cashbox_passive_income x2".
 */
using UnityEngine;

namespace RaldeRa.Workshop
{
    [CreateAssetMenu(fileName = "PassiveIncomePerkConfig", menuName = "Configs/Perks/IncreaseCashboxPassiveIncomePerkConfig", order = 1)]
    public class IncreaseCashboxPassiveIncomePerkConfig : LevelSkinPerkConfig
    {
        [SerializeField]
        private float currencyMultiplier;
        public override string Description => $"cashbox_passive_income x{currencyMultiplier}";
    }
    
    
}
