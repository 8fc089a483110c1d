using Commands.custom;
using Model.Item;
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
    }

    private void Update()
    {
    }

    /// <summary>
    /// Virtual so subclasses can change how a tap at a screen position is handled.
    /// </summary>
    protected virtual void Tap(Vector3 touchPosition)
    {
    }

    private void Interact()
    {
    }
}
