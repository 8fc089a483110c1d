namespace Modules.Drifting.Meta.Controller
{
    /// <summary>
    /// What the store was opened for.
    /// </summary>
    public enum StoreType
    {
        RoomUpgrade
    }
}
