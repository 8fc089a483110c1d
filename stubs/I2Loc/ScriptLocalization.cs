// I2 Localization's ScriptLocalization (I2.Loc): small replacement; with no language source loaded, a term translates to itself.
namespace I2.Loc
{
	public static class ScriptLocalization
	{
		public static string Get(string Term) => Term;
	}
}
