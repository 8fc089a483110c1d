// raldetra backend's service provider: plain stand-in; its services serve nothing until set.
namespace raldetraBackend
{
	public static class ServiceProvider
	{
		public static MainNativeParamsService MainNativeParamsService { get; } = new MainNativeParamsService();
	}
}
