// Firebase Remote Config (Firebase.RemoteConfig): plain stand-in; a fetch completes with no remote values, so each value is its default.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Firebase.RemoteConfig
{
	public enum ValueSource
	{
		StaticValue,
		DefaultValue,
		RemoteValue
	}

	public struct ConfigValue
	{
		public string StringValue { get; internal set; }

		public ValueSource Source { get; internal set; }
	}

	public sealed class FirebaseRemoteConfig
	{
		private readonly Dictionary<string, string> m_defaults = new Dictionary<string, string>();

		public static FirebaseRemoteConfig DefaultInstance { get; } = new FirebaseRemoteConfig();

		/// <summary>Replaces the default values, as the SDK does.</summary>
		public Task SetDefaultsAsync(IDictionary<string, object> defaults)
		{
			m_defaults.Clear();
			foreach (KeyValuePair<string, object> pair in defaults)
				m_defaults[pair.Key] = Convert.ToString(pair.Value, System.Globalization.CultureInfo.InvariantCulture);
			return Task.CompletedTask;
		}

		public Task FetchAsync(TimeSpan cacheExpiration) => Task.CompletedTask;

		/// <summary>Nothing was fetched, so nothing new is activated.</summary>
		public Task<bool> ActivateAsync() => Task.FromResult(false);

		public ConfigValue GetValue(string key) => m_defaults.TryGetValue(key, out string value)
			? new ConfigValue { StringValue = value, Source = ValueSource.DefaultValue }
			: new ConfigValue { StringValue = "", Source = ValueSource.StaticValue };
	}
}
