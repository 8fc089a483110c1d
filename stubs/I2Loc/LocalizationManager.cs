// I2 Localization's LocalizationManager (I2.Loc): small replacement; with no language source loaded, a term translates to itself.
namespace I2.Loc
{
	public static class LocalizationManager
	{
		public static string GetTranslation(string Term) => Term;

		public static string GetTermTranslation(string Term) => Term;
	}
}
