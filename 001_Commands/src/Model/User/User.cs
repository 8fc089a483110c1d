using System;
using System.Collections.Generic;
using Model.Item;
using Storage;

namespace Model.User
{
    /// <summary>
    /// Player model that holds owned items, reports what is equipped, and changes equipment.
    /// </summary>
    public class User : IPersistence
    {
        public UserModel UserModel { get; set; }
        
        /// <summary>
        /// Untyped so that any storage object can be kept here.
        /// </summary>
        public object Persistence { get; set; }

        public IItem GetItem<T>() where T : IItem
        {
            return null;
        }
        
        public bool HasItem(string itemId)
        {
            return default;
        }
        
        public IItem GetItem(string itemId)
        {
            return null;
        }

        public void AddItem<T>(T addItem) where T : IItem
        {
        }

        public void DecreaseItem<T>(T addItem) where T : IItem
        {
        }

        public List<IItem> GetItems<T>() where T : IItem
        {
            return null;
        }

        /// <summary>
        /// Returns a single equipped item for the given type.
        /// </summary>
        public IItem GetEquippedItem(Type type)
        {
            return null;
        }

        /// <summary>
        /// Lists all equipped items of the given type.
        /// </summary>
        public List<IItem> GetEquippedItems(Type type)
        {
            return null;
        }

        /// <summary>
        /// Unequip is offered by item object or by item id.
        /// </summary>
        public void UnequipItem(IItem item)
        {
        }
        
        public void UnequipItem(string itemId)
        {
        }
        
        public void EquipItem(string itemId)
        {
        }
    }
}
