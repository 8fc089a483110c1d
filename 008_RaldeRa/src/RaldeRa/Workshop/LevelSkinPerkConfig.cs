/*
 * Base perk asset whose overridden Description is returned by LevelSkin.PerkDescription.
 */
using UnityEngine;

namespace RaldeRa.Workshop
{
    public class LevelSkinPerkConfig : ScriptableObject
    {
        public virtual string Description { get; }
    }
}
