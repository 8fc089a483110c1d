/*
 * Writes the workshop's persistence object to storage under a fixed key, then signals successful
 * completion; a Zenject placeholder factory creates instances.
 */
using Commands;
using Storage;

namespace CALRIRO.Commands
{
    public class SaveWorkshopCommand : AbstractCommand
    {
        private const string Key = "Workshop";

        private readonly IStorage _storage;
        private readonly Workshop _workshop;

        public SaveWorkshopCommand(IStorage storage, Workshop workshop)
        {
            _storage = storage;
            _workshop = workshop;
        }

        public override void Execute()
        {
            _storage.Save(Key, _workshop.Persistence);
            // Runs only if Save returns without throwing.
            OnCompleted(true);
        }

        public class Factory : Zenject.PlaceholderFactory<SaveWorkshopCommand>
        {
        }
    }
}
