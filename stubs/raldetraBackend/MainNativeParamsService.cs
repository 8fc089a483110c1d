// raldetra backend's native params (the wheel's token prices): plain stand-in; no prices until set.
namespace raldetraBackend
{
	public class MainNativeParamsService
	{
		public decimal[] UnlimitedIntervalMinimumTokenPrices { get; set; } = new decimal[0];

		public decimal[] UnlimitedIntervalMaximumTokenPrices { get; set; } = new decimal[0];
	}
}
