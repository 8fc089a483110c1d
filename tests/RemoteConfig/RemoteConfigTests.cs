/*
 * Checks how Firebase remote settings hold up loading and reach config objects. It covers the
 * loading wait, the defaults saved to PlayerPrefs, the FirebaseWaiter timeout, and per-field
 * parsing with issue reporting. Tests that check events clear FirebaseAnalytics.LoggedEvents
 * first, because the list otherwise keeps entries from earlier runs. StartWithConfig boots the
 * game by hand so that a test config is registered with the configs manager before the modules
 * finish loading.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Commands;
using Firebase.Analytics;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests.RemoteConfig
{
	public class RemoteConfigTests
	{
		/// <summary>A remote config as the game's configs are: remote fields of each kind and a local one.</summary>
		private class TestConfig : FirebaseConfig
		{
			/// <summary>
			/// These defaults are what the last test expects to remain when a received value cannot
			/// be applied, as with ratio.
			/// </summary>
			[RemoteIntField]
			public int count = 3;
			[RemoteFloatField]
			public float ratio = 1.5f;
			[RemoteBoolField]
			public bool enabled = true;
			[RemoteJSONField]
			public List<int> levels = new List<int> { 1, 2 };
			public int local = 9;
		}

		/// <summary>
		/// Keeps only the event names, in the order they were logged, so assertions compare exact
		/// sequences.
		/// </summary>
		private static List<string> Events => FirebaseAnalytics.LoggedEvents.Select(e => e.name).ToList();

		/// <summary>Starts the game, as Player.Start does, with the config among the Firebase manager's configs.</summary>
		private static TestConfig StartWithConfig()
		{
			var config = ScriptableObject.CreateInstance<TestConfig>();
			// Points persistent data at a fresh folder before Boot, so the run starts without
			// earlier saves.
			Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Player.NewDataFolder());
			global::Start.Program.Boot();
			// Reached through the manager's private field and added before this method runs any
			// frame, so it is registered before the load awaited below.
			Player.Field<FirebaseConfigsManager>(FirebaseManager.Instance, "m_firebaseConfigManagers").AddConfig("Configs/TestConfig", config);
			bool loaded = false;
			Object.FindObjectOfType<LoadingController>().OnLoadCompleteEvent += () => loaded = true;
			// The flag is set by the loading controller's completion event, and 30 seconds bounds
			// the whole module load.
			Assert.True(EngineHost.RunUntil(() => loaded, 30f), "the modules did not load");
			return config;
		}

		[Fact]
		public void LoadingWaitsForTheFetchedRemoteSettingsThenGoesOn()
		{
			FirebaseAnalytics.LoggedEvents.Clear();

			Player.Start();

			Assert.True(FirebaseManager.Instance.IsFetched.Value);
			// Exactly one event is expected: a successful fetch logs only applied, with no timeout
			// or issue.
			Assert.Equal(new[] { "remote_config_applied" }, Events);
			Assert.Empty(EngineHost.Exceptions);
		}

		[Fact]
		public void TheBuildsRemoteConfigsAreMappedAndTheirValuesSavedAsDefaults()
		{
			Player.Start();

			// The defaults are stored as a single JSON object mapping string keys to string
			// values, under DefaultConfigsKey.
			var defaults = JsonConvert.DeserializeObject<Dictionary<string, string>>(PlayerPrefs.GetString(FirebaseManager.DefaultConfigsKey));
			Assert.Equal("3", defaults["m_maxTurnWheelCount"]);
			Assert.Contains("character_engineer", defaults["Rewards"]);
		}

		[Fact]
		public void WaiterCompletesOnceAtItsTimeoutAndReportsLateValuesAsReceived()
		{
			Player.Start();
			// Resetting both flags makes the waiter see an unfetched, untried state.
			FirebaseManager.Instance.IsFetched.Value = false;
			FirebaseManager.Instance.IsFetchTried.Value = false;
			FirebaseAnalytics.LoggedEvents.Clear();
			AbstractCommand waiter = Object.FindObjectOfType<FirebaseWaiter>().GetWaiter();
			int completions = 0;
			waiter.Completed += (command, result) => completions++;

			waiter.Execute();
			// 4.9 and then 0.2 seconds bracket a five-second timeout: no completion before it,
			// exactly one just after it.
			EngineHost.RunFor(4.9f);
			Assert.Equal(0, completions);
			EngineHost.RunFor(0.2f);
			Assert.Equal(1, completions);
			Assert.Equal(new[] { "remote_config_timeout" }, Events);

			// A fetch that finishes after the timeout is logged as received but does not complete
			// the waiter a second time.
			FirebaseManager.Instance.IsFetched.Value = true;
			FirebaseManager.Instance.IsFetchTried.Value = true;
			Assert.Equal(1, completions);
			Assert.Equal(new[] { "remote_config_timeout", "remote_config_received" }, Events);
		}

		[Fact]
		public void ValuesAreParsedByTheirFieldsTypeAndAValueNotAppliedIsReportedAsAnIssue()
		{
			TestConfig config = StartWithConfig();
			FirebaseAnalytics.LoggedEvents.Clear();
			// Three kinds of input: a valid int, valid JSON written with spaces, and text that is
			// not a float.
			FirebaseManager.Instance.SetDefaultValue("count", "7");
			FirebaseManager.Instance.SetDefaultValue("levels", "[4, 5]");
			FirebaseManager.Instance.SetDefaultValue("ratio", "fast");

			FirebaseManager.Instance.UpdateConfigs();

			Assert.Equal(7, config.count);
			Assert.Equal(new[] { 4, 5 }, config.levels);
			// ratio keeps its default 1.5 because "fast" does not parse.
			Assert.Equal(1.5f, config.ratio);
			Assert.Equal(new[] { "remote_config_applied", "remote_config_issue" }, Events);
			var issue = JsonConvert.DeserializeObject<RemoteConfigIssue>(FirebaseAnalytics.LoggedEvents[1].parameters.Single(p => p.Name == "issue").Value);
			Assert.Equal(Application.version, issue.applicationVersion);
			// levels is listed as well: it was applied, but its applied JSON "[4,5]" differs in
			// text from the received "[4, 5]". count's 7 matches, so it is absent. Sorting by name
			// fixes the order.
			Assert.Equal(new[] { ("levels", "[4, 5]", "[4,5]"), ("ratio", "fast", "1.5") },
				issue.affectedParameters.Select(p => (p.parameterName, p.receivedValue, p.appliedValue)).OrderBy(p => p.parameterName));
		}
	}
}
