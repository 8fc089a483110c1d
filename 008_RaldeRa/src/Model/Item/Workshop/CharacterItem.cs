/*
 * Serializable item data for a workshop character: an income value, an income period and a rarity
 * tier.
 */
using System;

namespace Model.Item.Workshop
{
    [Serializable]
    public class CharacterItem : Item
    {
        public int m_incomeValue;
        public int m_incomePeriod;
        public ECharacterRare characterRare;
        /// <summary>
        /// Because undefined is the first member, it is the default value of characterRare until
        /// something sets it.
        /// </summary>
        public enum ECharacterRare
        {
            undefined,
            common,
            rare,
            epic
        }
        public override string ToString()
        {
            return null;
        }
    }
}
