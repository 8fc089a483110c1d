/*
 * Gives the shared User a random numeric name, writes its saved form to storage under
 * UserId.LocalUser, and completes with true before Execute returns.
 */
using Storage;
using Model.User;
using UnityEngine;

namespace Commands.custom
{
    public class CreateNewUserCommand : AbstractCommand
    {
        private readonly IStorage _storage;
        private readonly User _user;

        public CreateNewUserCommand(IStorage storage, User user)
        {
            _storage = storage;
            _user = user;
        }

        public override void Execute()
        {
            // The int overload excludes the upper bound, so the name is a number from 0 to
            // int.MaxValue minus one, written as decimal text.
            _user.Name = Random.Range(0, int.MaxValue).ToString();
            _storage.Save(UserId.LocalUser, _user.Save());

            OnCompleted(true);   
        }

        public class Factory : Zenject.PlaceholderFactory<CreateNewUserCommand>
        {
        }
    }
}
