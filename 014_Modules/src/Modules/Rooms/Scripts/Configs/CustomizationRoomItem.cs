using System;
using Enums;
using Model.Item;
using Model.Item.Boosters;
using Modules.Rooms.Scripts.Configs.Gifts;
using Newtonsoft.Json;
using UI.Popups.ItemPopup;
using UI.Popups.ItemPopup.Json;
using UI.Popups.ItemPopup.New;
using UI.Utils;
using UnityEngine;

namespace Modules.Rooms.Scripts.Configs
{
    /// <summary>
    /// Decor inventory item built from a gift; rotation override values are runtime-only and not
    /// written to JSON.
    /// </summary>
    [Serializable]
    public class CustomizationRoomItem : Item, IItemView
    {
        /// <summary>
        /// Scale multiplier for the placed decor model, taken from the gift's override.
        /// </summary>
        public float MultipleScale { get; set; }
        [JsonIgnore]
        public bool NeedOverrideRotation { get; set; }
        [JsonIgnore]
        public Vector3 OverrideRotation { get; set; }
    }
}
