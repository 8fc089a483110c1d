using Commands.custom;
using Model.Item.Currency;
using Model.User;
using Zenject;

/// <summary>
/// Makes sure the loaded user holds a KeysCurrency, saved, before the lootbox uses it.
/// </summary>
public class LoadingLootboxData : Loading
{
    private SaveUserCommand.Factory m_saveUserCommandFactory;
    private User m_user;

    [Inject]
    private void Initialize(SaveUserCommand.Factory saveUserCommandFactory, User user)
    {
        m_saveUserCommandFactory = saveUserCommandFactory;
        m_user = user;
    }

    protected override void Run()
    {
        if (m_user.GetItem<KeysCurrency>() == null)
        {
            m_user.AddItem(new KeysCurrency(0));
            m_saveUserCommandFactory.Create().Execute();
        }
        NextLoading();
    }
}
