// Snap Kit's web API (the user's Bitmoji at /v1/me): a plain stand-in that answers on the device, with no network; a request with the plugin's access token gets the user's Bitmoji.
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace SnapKit
{
	public class SnapKitApi : HttpMessageHandler
	{
		public const string BitmojiId = "bitmoji-avatar";
		public const string SelfieUrl = "https://bitmoji.invalid/selfie.png";

		protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
		{
			if (request.RequestUri.AbsolutePath != "/v1/me" || request.Headers.Authorization?.Parameter != SnapKitPlugin.AccessToken)
				return Task.FromResult(new HttpResponseMessage(HttpStatusCode.Unauthorized));
			string json = "{\"data\":{\"me\":{\"bitmoji\":{\"id\":\"" + BitmojiId + "\",\"selfie\":\"" + SelfieUrl + "\"}}}}";
			return Task.FromResult(new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(json) });
		}
	}
}
