using System.Linq;
using Firebase.Analytics;
using Storage;
using UnityEngine;
using Xunit;

namespace Game.Tests.Ads
{
	public class UAEventsTests
	{
		/// <summary>Firebase reports it is ready, as its manager does once its dependencies are checked.</summary>
		private static void FirebaseReady()
		{
			var firebase = FirebaseManager.Instance != null ? FirebaseManager.Instance : new GameObject("FirebaseManager").AddComponent<FirebaseManager>();
			typeof(FirebaseManager).GetProperty(nameof(FirebaseManager.Instance)).SetValue(null, firebase);
			typeof(FirebaseManager).GetProperty(nameof(FirebaseManager.IsReady)).SetValue(firebase, true);
			EngineHost.RunFrames(2);
		}

		private static int Sent(string eventName) =>
			FirebaseAnalytics.Logged.Count(e => e.name == eventName) + AppsFlyer.Tracked.Count(e => e.name == eventName);

		[Fact]
		public void SessionsAdsLevelsAndPlayTimeAreCountedSavedAndEachThresholdIsSentOnce()
		{
			string folder = Player.NewDataFolder();
			Player.Start(folder);
			FirebaseReady();

			RaldetraAdsManager.Instance.ShowRewardedVideo(null, null, () => { }, null, "gift_box");
			UAEventsController.Instance.LevelCompleted(5);
			UAEventsController.Instance.LevelCompleted(6);
			for (int i = 0; i < 601; i++)
				EngineHost.Frame(1f);

			Assert.Equal(0, Sent("session_2"));
			Assert.Equal(2, Sent("watch_ads_1"));
			Assert.Equal(2, Sent("set_end_5"));
			Assert.Equal(2, Sent("long_session"));

			Player.Start(folder);
			FirebaseReady();
			UAEventsController.Instance.LevelCompleted(5);
			for (int i = 0; i < 601; i++)
				EngineHost.Frame(1f);

			Assert.Equal(2, Sent("session_2"));
			Assert.Equal(0, Sent("set_end_5") + Sent("long_session"));
			var saved = new Storage.Storage().Load<AnalyticsData>("AnalyticsData");
			Assert.Equal((2, 1, 5), (saved.m_sessionsCount, saved.m_watchedAdsCount, saved.m_loggedSet));
			Assert.True(saved.m_longSessionSended);
		}
	}
}
