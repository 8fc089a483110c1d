using Model.User;
using Storage;

namespace Commands.custom
{
    /// <summary>
    /// Writes the current user state under the local user id.
    /// </summary>
    public class SaveUserCommand : AbstractCommand
    {
        private readonly IStorage _storage;
        private readonly User _user;

        public SaveUserCommand(IStorage storage, User user)
        {
            _storage = storage;
            _user = user;
        }

        public override void Execute()
        {
            // Storage is written before completion is signalled.
            _storage.Save(UserId.LocalUser, _user.Save());
            OnCompleted(true);
        }

        /// <summary>
        /// Storage writes at once, so this completes before it returns.
        /// </summary>
        public void ExecuteAsync()
        {
            Execute();
        }

        public class Factory : Zenject.PlaceholderFactory<SaveUserCommand>
        {
            /// <summary>
            /// The whole user is saved, whichever field changed.
            /// </summary>
            public SaveUserCommand Create(SaveFields fields)
            {
                return Create();
            }

            /// <summary>The user is the one bound, which the command saves.</summary>
            public SaveUserCommand Create(User user)
            {
                return Create();
            }
        }
    }
}
