using Model.Item.Currency;
using UnityEngine;

namespace Model.User
{
    /// <summary>
    /// Gives the user perks by type: coins go to the user's coins.
    /// </summary>
    public class UserPerks
    {
        private readonly User m_user;

        public UserPerks(User user)
        {
            m_user = user;
        }

        /// <summary>Source and reason name where the perk came from, for the log.</summary>
        public void AddByType(string source, int amount, User.PerkType type, string reason)
        {
            if (type == User.PerkType.Coin)
                m_user.AddItem(new CoinsCurrency { Value = amount });
            Debug.Log($"{source}: +{amount} {type} ({reason})");
        }
    }
}
