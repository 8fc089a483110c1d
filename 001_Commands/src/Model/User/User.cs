using System;
using System.Collections.Generic;
using System.Linq;
using Model.Item;
using Storage;

namespace Model.User
{
    /// <summary>
    /// Player model that holds owned items, reports what is equipped, and changes equipment.
    /// </summary>
    public class User : IPersistence
    {
        public enum PerkType
        {
            Coin
        }

        public UserModel UserModel { get; set; } = new UserModel();

        public UserTutorial Tutorial => UserModel.Tutorial;

        public UserMeta Meta { get; } = new UserMeta();

        public UserStatsModule StatsModule => UserModel.Stats;

        public UserProfileModule ProfileModule => UserModel.Profile;

        public int GameProbability => UserModel.GameProbability;

        public int NextLevelProgress => UserModel.NextLevelProgress;

        public void SetNextLevelProgress(int progress) => UserModel.NextLevelProgress = progress;

        public UserPerks Perks => new UserPerks(this);

        /// <summary>
        /// The workshop's experience, kept in the user's model; null until the workshop first makes it.
        /// </summary>
        public ExperienceComponent Experience
        {
            get => UserModel.Experience;
            set => UserModel.Experience = value;
        }

        public DriftingData DriftingData => UserModel.DriftingData;

        public LevelsManager LevelsManager => new LevelsManager(UserModel);

        public UserTime Time => UserModel.Time;

        /// <summary>
        /// Makes the game state ready to store (Save); the save command writes it.
        /// </summary>
        public void SaveGameState(SavingSourceEvent source)
        {
            Save();
        }

        /// <summary>
        /// Index of the room shown last.
        /// </summary>
        public int CurrentRoom
        {
            get => UserModel.CurrentRoom;
            set => UserModel.CurrentRoom = value;
        }
        
        /// <summary>
        /// Untyped so that any storage object can be kept here.
        /// </summary>
        public object Persistence { get; set; }

        public string Name
        {
            get => UserModel.Id;
            set => UserModel.Id = value;
        }

        /// <summary>
        /// The state to store: the user's model.
        /// </summary>
        public object Save()
        {
            Persistence = UserModel;
            return Persistence;
        }

        public void Load(object persistence)
        {
            Persistence = persistence;
            UserModel = (UserModel)persistence;
            UserModel.AfterLoad();
        }

        public IItem GetItem<T>() where T : IItem
        {
            return UserModel.Items.FirstOrDefault(item => item is T);
        }
        
        public bool HasItem(string itemId)
        {
            return GetItem(itemId) != null;
        }
        
        public IItem GetItem(string itemId)
        {
            return UserModel.Items.FirstOrDefault(item => item.Id == itemId);
        }

        /// <summary>
        /// A stackable item adds its value to the one already owned; any other item is owned once.
        /// </summary>
        public void AddItem<T>(T addItem) where T : IItem
        {
            var owned = FindOwned(addItem);
            if (owned == null)
                UserModel.Items.Add(addItem);
            else if (owned.Stackable)
                owned.Value += addItem.Value;
        }

        public void DecreaseItem<T>(T item) where T : IItem
        {
            var owned = FindOwned(item);
            if (owned == null)
                return;
            if (owned.Stackable)
                owned.Value -= item.Value;
            else
                UserModel.Items.Remove(owned);
        }

        private IItem FindOwned(IItem item)
        {
            return UserModel.Items.FirstOrDefault(owned => owned.GetType() == item.GetType() && owned.Id == item.Id);
        }

        /// <summary>
        /// Ids of the owned items, which the room's item points show when they hold one of them.
        /// </summary>
        public List<string> GetRoomLinks(int roomIndex)
        {
            return UserModel.Items.Select(item => item.Id).ToList();
        }

        public List<IItem> GetItems<T>() where T : IItem
        {
            return UserModel.Items.Where(item => item is T).ToList();
        }

        /// <summary>
        /// Returns a single equipped item for the given type.
        /// </summary>
        public IItem GetEquippedItem(Type type)
        {
            return GetEquippedItems(type).FirstOrDefault();
        }

        /// <summary>
        /// Lists all equipped items of the given type.
        /// </summary>
        public List<IItem> GetEquippedItems(Type type)
        {
            return UserModel.EquippedItems.Where(type.IsInstanceOfType).ToList();
        }

        /// <summary>
        /// Unequip is offered by item object or by item id.
        /// </summary>
        public void UnequipItem(IItem item)
        {
            UnequipItem(item.Id);
        }
        
        public void UnequipItem(string itemId)
        {
            UserModel.EquippedItems.RemoveAll(item => item.Id == itemId);
        }
        
        /// <summary>
        /// Equips an owned item; an item the user does not own is not equipped.
        /// </summary>
        public void EquipItem(string itemId)
        {
            var item = GetItem(itemId);
            if (item != null && !UserModel.EquippedItems.Any(equipped => equipped.Id == itemId))
                UserModel.EquippedItems.Add(item);
        }
    }
}
