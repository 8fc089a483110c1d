// The Snap Kit Android plugin (Login Kit and Creative Kit, reached over JNI): a plain stand-in; login, logout and a sticker share complete at once on the device, with no network.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace SnapKit
{
	public class SnapKitPlugin : JavaObjectStandIn
	{
		public const string ClassName = "SnapKitPlugin";

		/// <summary>The token a login grants; the web API stand-in answers requests that carry it.</summary>
		public const string AccessToken = "snap-kit-access-token";

		private readonly Dictionary<string, AndroidJavaProxy> m_callbacks = new Dictionary<string, AndroidJavaProxy>();

		private bool m_loggedIn;

		[ModuleInitializer]
		internal static void Register() => AndroidJavaObject.JavaClasses[ClassName] = () => new SnapKitPlugin();

		public override object Call(string methodName, object[] args)
		{
			switch (methodName)
			{
				case "isUserLoggedIn":
					return m_loggedIn;
				case "getAccessToken":
					return m_loggedIn ? AccessToken : null;
				case "startTokenGrantLoginWithConfirmation":
					Raise("setLoginStartCallback");
					m_loggedIn = true;
					Raise("setLoginSucceedCallback");
					return null;
				case "clearToken":
					m_loggedIn = false;
					Raise("setLogoutCallback");
					return null;
				default:
					// The callbacks' setters; a shared sticker is only kept in the object's calls.
					if (methodName.StartsWith("set") && methodName.EndsWith("Callback"))
						m_callbacks[methodName] = (AndroidJavaProxy)args[0];
					return null;
			}
		}

		private void Raise(string setter)
		{
			if (m_callbacks.TryGetValue(setter, out AndroidJavaProxy callback))
				callback.Invoke("onEvent", new object[] { string.Empty });
		}
	}
}
