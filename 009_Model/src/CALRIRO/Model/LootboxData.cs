namespace CALRIRO.Model
{
    /// <summary>
    /// The lootbox item's data; cf. WorkshopData.
    /// </summary>
    public class LootboxData
    {
    }
}
