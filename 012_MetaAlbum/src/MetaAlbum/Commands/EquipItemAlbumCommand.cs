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

        /// <summary>
        /// The item equipped before is the user's equipped item of the new item's type.
        /// </summary>
        public EquipItemAlbumCommand(string newEquippedItemId, IStorage storage, User user, SignalBus signalBus)
        {
            _newEquippedItemId = newEquippedItemId;
            _storage = storage;
            _user = user;
            _signalBus = signalBus;
            var newItem = user.GetItem(newEquippedItemId);
            _oldEquippedItemId = newItem == null ? null : user.GetEquippedItem(newItem.GetType())?.Id;
        }

        public override void Execute()
        {
            // The item is equipped and saved before the signal fires, so handlers already read the
            // new value.
            if (_oldEquippedItemId != null)
                _user.UnequipItem(_oldEquippedItemId);
            _user.EquipItem(_newEquippedItemId);
            _storage.Save(UserId.LocalUser, _user.Save());
            var signal = new EquipItemSignal
            {
                oldItemId = _oldEquippedItemId,
                newItemId = _newEquippedItemId
            };
            _signalBus.Fire(signal);
            OnCompleted(true);
        }

        /// <summary>
        /// Builds the command for the id of the item to equip.
        /// </summary>
        public class Factory : PlaceholderFactory<string, EquipItemAlbumCommand>
        {
        }
    }
}
