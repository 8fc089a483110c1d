using System.Collections.Generic;
using Commands.custom;
using Model.User;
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

    /// <summary>
    /// The config comes from the caller; pair each call with DeInitialize.
    /// </summary>
    public void Initialize(LootboxConfig config)
    {
    }

    public void DeInitialize()
    {
    }

    public void UpdateKeys()
    {
    }

    public void SetActivePanel(bool value)
    {
    }
}
