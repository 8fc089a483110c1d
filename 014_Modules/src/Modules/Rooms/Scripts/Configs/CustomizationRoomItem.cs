/*
 * A serializable item record that adds a scale and a category for JSON, plus rotation override
 * values that Newtonsoft.Json skips and that live in memory only.
 */
using System;
using Model.Item;
using Modules.Rooms.Scripts.Configs.Gifts;
using Newtonsoft.Json;
using UnityEngine;

namespace Modules.Rooms.Scripts.Configs
{
    [Serializable]
    public class CustomizationRoomItem : Item, IItemView
    {
        public float MultipleScale { get; set; }
        public ItemCategory Category { get; set; }
        [JsonIgnore]
        public bool NeedOverrideRotation { get; set; }
        [JsonIgnore]
        public Vector3 OverrideRotation { get; set; }
    }
}
