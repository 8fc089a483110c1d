using Commands;
using Storage;

namespace CALRIRO.Commands
{
    public class SaveWorkshopCommand : AbstractCommand
    {
        /// <summary>
        /// Storage key the workshop state is saved under; changing it leaves earlier saves under
        /// the old key.
        /// </summary>
        private const string Key = "Workshop";

        private readonly IStorage _storage;
        private readonly Workshop _workshop;

        public override void Execute()
        {
        }
    }
}
