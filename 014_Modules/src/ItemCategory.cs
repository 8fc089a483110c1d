namespace Model.Item
{
    /// <summary>
    /// Where an item comes from.
    /// </summary>
    public enum ItemCategory
    {
        SpecialOffer
    }
}
