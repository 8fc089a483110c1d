namespace Modules.Drifting.Meta.Controller
{
    /// <summary>
    /// How the player answered the buy popup.
    /// </summary>
    public enum PopupResultType
    {
        Buy,
        BuyCanceled,
        OpenStore
    }
}
