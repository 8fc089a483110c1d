using System.Collections;
using System.Collections.Generic;
using Commands.custom;
using Model.Item.Currency;
using Model.User;
using UnityEngine;
using Zenject;

/// <summary>
/// The lootbox screen: the key panel follows the user's keys, and with MaxKeys keys a click on a chest
/// spends them, opens the chest and hands its rewards out one at a time into the chest's gift root.
/// </summary>
public class LootboxController : MonoBehaviour
{
    [SerializeField]
    private LootboxConfig m_config = null;
    [SerializeField]
    private KeyPanel m_keyPanel = null;
    [SerializeField]
    private List<LootboxChest> m_chests = null;
    [SerializeField]
    private LootboxRewardController m_rewardController = null;
    [SerializeField]
    private float m_rewardDelay = 2f;
    [Inject]
    private User m_user = null;
    [Inject]
    private SaveUserCommand.Factory m_saveUserCommandFactory = null;

    private void Start()
    {
        m_keyPanel.Initialize(m_config);
        foreach (var chest in m_chests)
        {
            chest.ChangeChestVisible(true);
            chest.OnOpenEvent += OnChestOpen;
        }
    }

    private void OnDestroy()
    {
        m_keyPanel.DeInitialize();
        foreach (var chest in m_chests)
        {
            chest.OnOpenEvent -= OnChestOpen;
        }
    }

    private void OnChestOpen(LootboxChest chest)
    {
        var keys = m_user.GetItem<KeysCurrency>();
        if (keys.Value < m_config.MaxKeys)
            return;

        keys.Value -= m_config.MaxKeys;
        m_saveUserCommandFactory.Create().Execute();
        chest.OpenChest();
        StartCoroutine(HandOutRewards(chest));
    }

    /// <summary>
    /// Each reward shows for m_rewardDelay seconds; the next one grants it, and the last is granted at the
    /// end. The chest then closes again for the next keys.
    /// </summary>
    private IEnumerator HandOutRewards(LootboxChest chest)
    {
        m_rewardController.Initialize(m_config, m_user.UserModel.CurrentLootboxId);
        m_rewardController.Reset();
        for (var i = 0; i < m_rewardController.RewardsCount; i++)
        {
            m_rewardController.GetNextGift(chest.GiftRoot);
            yield return new WaitForSeconds(m_rewardDelay);
        }
        m_rewardController.ApplyCurrentReward();
        m_rewardController.DeInitialize();
        chest.ChangeChestVisible(true);
    }
}
