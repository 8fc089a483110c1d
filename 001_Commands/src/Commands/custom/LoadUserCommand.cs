/*
 * Fills the shared User from storage. If the user key exists, it loads and completes at once;
 * otherwise it first runs a CreateNewUserCommand and loads the user once that command completes.
 */
using Model.User;
using Storage;

namespace Commands.custom
{
    public class LoadUserCommand : AbstractCommand
    {
        public const string USER_KEY = "User";

        private readonly IStorage _storage;
        private readonly User _user;
        private readonly CreateNewUserCommand.Factory _createUserCommandFactory;
        
        public LoadUserCommand(IStorage storage, User user, CreateNewUserCommand.Factory createUserCommandFactory)
        {
            _storage = storage;
            _user = user;
            _createUserCommandFactory = createUserCommandFactory;
        }
        
        public override void Execute()
        {
            // With existing data, the command completes synchronously, before Execute returns.
            if(_storage.HasKey(USER_KEY))
            {
                LoadUser();
                OnCompleted(true);
            }
            else
            {
                var command = _createUserCommandFactory.Create();
                command.Completed += OnCreatedUserResult;
                command.Execute();
            }
        }

        private void OnCreatedUserResult(ICommand command, bool result)
        {
            // The create command's result is ignored: the user is read back from storage and this
            // command reports true either way.
            command.Completed -= OnCreatedUserResult;
            LoadUser();
            OnCompleted(true);
        }

        private void LoadUser()
        {
            // Reads the value stored under USER_KEY as an untyped object and leaves it to
            // User.Load to interpret.
            var localUserDataObject = _storage.Load<object>(USER_KEY);
            _user.Load(localUserDataObject);
        }

        public class Factory : Zenject.PlaceholderFactory<LoadUserCommand>
        {
        }
    }
}
