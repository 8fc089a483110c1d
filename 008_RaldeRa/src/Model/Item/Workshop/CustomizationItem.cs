/*
 * Serializable workshop customization item that adds no fields to Item.
 */
using System;

namespace Model.Item.Workshop
{
    [Serializable]
    public class CustomizationItem : Item
    {
        public override string ToString() => null;
    }
}
