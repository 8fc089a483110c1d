using Commands.custom;
using Model.Item;
using Model.Item.Currency;
using Model.User;
using UnityEngine;
using Zenject;

/// <summary>
/// Key pickup placed in the game world. Its dependencies arrive through the [Inject] method,
/// because MonoBehaviours cannot take constructor arguments.
/// </summary>
public class LootboxKeyObject : MonoBehaviour
{
    [SerializeField]
    private LootboxConfig m_config = null;
    private User m_user = null;
    private SaveUserCommand m_saveUserCommand = null;
    private IItem m_itemKeys = null;

    [Inject]
    private void Initialize(ModulesController controller, User user, SaveUserCommand.Factory saveUserCommandFactory)
    {
        m_user = user;
        m_saveUserCommand = saveUserCommandFactory.Create();
    }

    /// <summary>
    /// A tap on the key's collider.
    /// </summary>
    private void OnMouseDown()
    {
        Tap(Input.mousePosition);
    }

    /// <summary>
    /// Virtual so subclasses can change how a tap at a screen position is handled.
    /// </summary>
    protected virtual void Tap(Vector3 touchPosition)
    {
        Interact();
    }

    /// <summary>
    /// Adds a key to the user's keys, up to the config's MaxKeys, saves, and takes the key out of the world.
    /// </summary>
    private void Interact()
    {
        m_itemKeys = m_user.GetItem<KeysCurrency>();
        if (m_itemKeys.Value < m_config.MaxKeys)
        {
            m_itemKeys.Value++;
        }
        m_saveUserCommand.Execute();
        gameObject.SetActive(false);
    }
}
