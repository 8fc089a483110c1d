/*
 * Describes a named screen's height, width and down-button flag. It also lists screen device
 * types, numbered from 1.
 */
using Zenject;

namespace MetaAlbum
{
    public struct SafeAreaSettings
    {
        public string Name;
        public int Height;
        public int Width;
        public bool IsDownButton;
    }

    public enum EScreenDeviceType
    {
        normal = 1,
        monobrow = 2,
        monobrow_and_down = 3
    }
}
