using Commands.custom;
using Model.Item.Currency;
using UnityEngine;

namespace Model.User
{
    /// <summary>
    /// Gives the user perks by type: coins go to the user's coins, and the user is saved.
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
            new SaveUserCommand(new Storage.Storage(), m_user).Execute();
            Debug.Log($"{source}: +{amount} {type} ({reason})");
        }
    }
}
