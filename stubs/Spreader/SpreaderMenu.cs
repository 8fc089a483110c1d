// Spreader.Attributes.SpreaderMenu: working replacement; the asset-menu path prefixes of the Spreader menus.
namespace Spreader.Attributes
{
	public static class SpreaderMenu
	{
		public const string Installers = "Spreader/Installers/";
	}
}
