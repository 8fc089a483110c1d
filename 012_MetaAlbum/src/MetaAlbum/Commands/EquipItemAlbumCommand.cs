using Commands;
using MetaAlbum.Model;
using Model.Item;
using Model.User;
using Storage;
using Zenject;

namespace MetaAlbum.Commands
{
    public class EquipItemAlbumCommand : AbstractCommand
    {
        private readonly IStorage _storage;
        private readonly User _user;
        private readonly SignalBus _signalBus;

        private readonly string _oldEquippedItemId;
        private readonly string _newEquippedItemId;

        public override void Execute()
        {
            // The equipped id is set before the signal fires, so handlers already read the new
            // value.
            _user.EquippedGiftID = _newEquippedItemId;
            var signal = new EquipItemSignal
            {
                oldItemId = _oldEquippedItemId,
                newItemId = _newEquippedItemId
            };
            _signalBus.Fire(signal);
        }

        /// <summary>
        /// Builds the command from two string arguments.
        /// </summary>
        public class Factory : PlaceholderFactory<string, string, EquipItemAlbumCommand>
        {
        }
    }
}
