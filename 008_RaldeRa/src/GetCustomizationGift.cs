/*
 * Grants a customization gift through the same shared default logic, given the injected user and
 * save-command factory; the placement overload ignores its placement and forwards to the plain
 * one.
 */
using Commands.custom;
using Model;
using Zenject;

public class GetCustomizationGift : GetGift
{
    private Model.User.User m_user;
    private SaveUserCommand.Factory m_saveUserCommand;


    [Inject]
    private void Initialize(Model.User.User data, SaveUserCommand.Factory saveUserCommandFactory)
    {
        m_user = data;
        m_saveUserCommand = saveUserCommandFactory;
    }

    public override void Apply(GiftConfig config)
    {
        DefaultGetGift.Apply(m_user, m_saveUserCommand, config);
    }

    public override void Apply(GiftConfig config, string placement)
    {
        Apply(config);
    }
}
