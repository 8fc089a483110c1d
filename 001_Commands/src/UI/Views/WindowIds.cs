/*
 * String identifier for the shop window; the constant's value differs from its name.
 */
namespace UI.Views
{
    public static class WindowIds
    {
        public const string ShopWindow = "ShopWindowId";
    }
}
