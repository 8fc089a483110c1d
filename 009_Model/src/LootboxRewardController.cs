/*
 * Turns a lootbox config into gift items and hands them out one by one. Initialize draws the
 * reward ids and builds one item per id under this object; GetNextGift applies the gift shown
 * before, then moves the next item under the given root. The position in the list is kept apart
 * from the items and DeInitialize leaves it as is, so Reset is needed to start again from the
 * first reward.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenject;
using System.Linq;
using UI.Views.Panels;
using ModelItemCurrency = Model.Item.Currency;

public class LootboxRewardController : MonoBehaviour
{
    [Inject] private DiContainer m_container;
    [Inject] private GiftsResources m_GiftsResources;
    [SerializeField] private GiftItemBase m_characterTemplate;
    [SerializeField] private GiftItemBase m_coinsTemplate;
    [SerializeField] private GiftItemBase m_customizationTemplate;
    
    private LootboxConfig m_config;
    private List<string> m_rewards;
    private List<GiftItemBase> m_items;
    private GiftItemBase m_currentGift;
    private int m_rewardId;

    public int RewardsCount => m_rewards.Count;

    public void Initialize(LootboxConfig config, int lootboxId)
    {
        m_config = config;
        m_rewards = m_config.GenerateRewards();
        m_items = new List<GiftItemBase>();
        
        foreach (var id in m_rewards)
        {
            GiftItemBase item;
            // The first character of the id picks the template: currency, customization, otherwise
            // character; the container builds the item so its injected fields, such as the gifts
            // resources, are filled.
            if (id[0] == AbstractConfig.CurrencyPrefix)
            {
                var gift = m_GiftsResources.GetGiftConfig(id);
                item = m_container.InstantiatePrefabForComponent<GiftItemBase>(
                    m_coinsTemplate,
                    transform
                );
                item.Initialize(gift);
            }
            else if (id[0] == AbstractConfig.CustomizationPrefix)
            {
                var gift = m_GiftsResources.GetGiftConfig(id);
                item = m_container.InstantiatePrefabForComponent<GiftItemBase>(
                    m_customizationTemplate,
                    transform
                );
                item.Initialize(gift);
            }
            else
            {
                var gift = m_GiftsResources.GetGiftConfig(id);
                item = m_container.InstantiatePrefabForComponent<GiftItemBase>(
                    m_characterTemplate,
                    transform
                );
                item.Initialize(gift);
            }

            m_items.Add(item);
        }
    }

    public void DeInitialize()
    {
        foreach (var item in m_items)
        {
            Destroy(item.gameObject);
        }
        m_items.Clear();
        m_rewards.Clear();
        m_currentGift = null;
    }

    public void Reset()
    {
        m_rewardId = 0;
    }

    public void GetNextGift(Transform root)
    {
        if (m_currentGift != null)
        {
            m_currentGift.Apply();
        }
        
        // m_rewardId must stay below RewardsCount or the index throws; the drawn ids are distinct,
        // so each id picks its own item.
        var randomId = m_rewards[m_rewardId];
        m_currentGift = m_items.First(r => r.GiftConfig.m_id == randomId);
        // worldPositionStays is false, so the item keeps its local layout under the new root.
        m_currentGift.transform.SetParent(root, false);
        m_rewardId++;
    }

    /// <summary>
    /// Needs GetNextGift called first; before that, and after DeInitialize, m_currentGift is null.
    /// </summary>
    public GiftConfig GetCurrentGift()
    {
        return m_currentGift.GiftConfig;
    }
    
    public void ApplyCurrentReward()
    {
        if (m_currentGift != null)
        {
            m_currentGift.Apply();
        }
    }
}
