using Commands.custom;
using LoadingData;
using Model.User;
using Zenject;

/// <summary>
/// Takes its injected values but uses none, and Run does nothing.
/// </summary>
public class LoadingLootboxData : Loading
{
    [Inject]
    private void Initialize(SaveUserCommand.Factory saveUserCommandFactory, User user)
    {

    }

    protected override void Run()
    {
    }
}
