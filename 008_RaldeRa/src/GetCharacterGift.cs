/*
 * Grants a character gift to the injected user by passing the user, the save-command factory and
 * the config to the shared default gift logic; the placement overload ignores its placement and
 * takes the same path.
 */
using Commands.custom;
using Zenject;

public class GetCharacterGift : GetGift
{
    private Model.User.User m_user;
    private SaveUserCommand.Factory m_saveUserCommand;


    [Inject]
    private void Initialize(Model.User.User data, SaveUserCommand.Factory saveUserCommandFactory)
    {
        m_user = data;
        m_saveUserCommand = saveUserCommandFactory;
    }

    /// <summary>
    /// Whether the user has a character yet.
    /// </summary>
    public bool IsCollected => m_user.GetItems<Model.Item.Workshop.CharacterItem>().Count > 0;

    public override void Apply(GiftConfig config)
    {
        DefaultGetGift.Apply(m_user, m_saveUserCommand, config);
    }

    public override void Apply(GiftConfig config, string placement)
    {
        Apply(config);
    }
}
