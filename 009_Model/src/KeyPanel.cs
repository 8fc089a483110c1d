using System;
using System.Collections.Generic;
using Commands.custom;
using Model.Item.Currency;
using Model.User;
using UniRx;
using UnityEngine;
using Zenject;

/// <summary>
/// Panel showing held keys. The User is injected by Zenject, so an instance needs a container that
/// performs injection.
/// </summary>
public class KeyPanel : MonoBehaviour
{
    [SerializeField]
    private GameObject m_keyPanelRoot = null;
    [SerializeField]
    private GameObject m_key = null;
    [Inject]
    private User m_user = null;
    private LootboxConfig m_config = null;
    private List<LootboxKeyItem> m_keys = null;
    private IDisposable m_keysSubscription = null;

    /// <summary>
    /// The config comes from the caller; pair each call with DeInitialize. Lays out one key slot for each
    /// of the config's MaxKeys and follows the user's keys.
    /// </summary>
    public void Initialize(LootboxConfig config)
    {
        m_config = config;
        m_keys = new List<LootboxKeyItem>();
        for (var i = 0; i < m_config.MaxKeys; i++)
        {
            m_keys.Add(Instantiate(m_key, m_keyPanelRoot.transform).GetComponent<LootboxKeyItem>());
        }
        m_keysSubscription = m_user.GetItem<KeysCurrency>().ReactiveValue.Subscribe(value => UpdateKeys());
    }

    public void DeInitialize()
    {
        m_keysSubscription?.Dispose();
        foreach (var key in m_keys)
        {
            Destroy(key.gameObject);
        }
        m_keys.Clear();
    }

    /// <summary>
    /// Fills one slot for each key held; a slot that fills now shows its effect.
    /// </summary>
    public void UpdateKeys()
    {
        var count = m_user.GetItem<KeysCurrency>().Value;
        for (var i = 0; i < m_keys.Count; i++)
        {
            var isActive = i < count;
            if (isActive && !m_keys[i].IsActive)
            {
                m_keys[i].ShowFx();
            }
            m_keys[i].SetActive(isActive);
        }
    }

    public void SetActivePanel(bool value)
    {
        m_keyPanelRoot.SetActive(value);
    }
}
