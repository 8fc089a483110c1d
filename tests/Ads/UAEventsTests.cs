/*
 * Plays two sessions on one data folder and checks that the user-acquisition events are sent once
 * for each threshold and that their counters are saved. The local Start wipes Firebase's log,
 * starts the game and waits until Firebase is ready and the session has been counted. Sent adds
 * the Firebase and AppsFlyer counts together, so an event sent once to both backends counts as 2.
 */
using System.Linq;
using Firebase.Analytics;
using Storage;
using UnityEngine;
using Xunit;

namespace Game.Tests.Ads
{
	public class UAEventsTests
	{
		/// <summary>Starts the game on the folder and runs until Firebase is ready and the session has counted.</summary>
		private static void Start(string folder)
		{
			FirebaseAnalytics.LoggedEvents.Clear();
			Player.Start(folder);
			// Events go out only once FirebaseManager is ready, so the wait is capped at 5 s and
			// fails the test if Firebase never gets ready; the two extra frames let the session be
			// counted.
			Assert.True(EngineHost.RunUntil(() => FirebaseManager.Instance != null && FirebaseManager.Instance.IsReady, 5f));
			EngineHost.RunFrames(2);
		}

		private static int Sent(string eventName) =>
			FirebaseAnalytics.LoggedEvents.Count(e => e.name == eventName) + AppsFlyer.Tracked.Count(e => e.name == eventName);

		[Fact]
		public void SessionsAdsLevelsAndPlayTimeAreCountedSavedAndEachThresholdIsSentOnce()
		{
			string folder = Player.NewDataFolder();
			Start(folder);

			RaldetraAdsManager.Instance.ShowRewardedVideo(null, null, () => { }, null, "gift_box");
			UAEventsController.Instance.LevelCompleted(5);
			UAEventsController.Instance.LevelCompleted(6);
			// 601 frames of 1 s each run past 600 s of play, enough to reach the long-session
			// threshold.
			for (int i = 0; i < 601; i++)
				EngineHost.Frame(1f);

			// The first session sends no session_2. One rewarded video sends watch_ads_1, and
			// finishing level 5 sends set_end_5, which level 6 does not send again; each of these,
			// like long_session, is counted 2, once per backend.
			Assert.Equal(0, Sent("session_2"));
			Assert.Equal(2, Sent("watch_ads_1"));
			Assert.Equal(2, Sent("set_end_5"));
			Assert.Equal(2, Sent("long_session"));

			// After the restart, session_2 is sent, while level 5 and another 601 s send nothing,
			// because the saved flags already record them.
			Start(folder);
			UAEventsController.Instance.LevelCompleted(5);
			for (int i = 0; i < 601; i++)
				EngineHost.Frame(1f);

			Assert.Equal(2, Sent("session_2"));
			Assert.Equal(0, Sent("set_end_5") + Sent("long_session"));
			var saved = new Storage.Storage().Load<AnalyticsData>("AnalyticsData");
			// The save holds two sessions, one watched ad and set 5 as the last logged one.
			Assert.Equal((2, 1, 5), (saved.m_sessionsCount, saved.m_watchedAdsCount, saved.m_loggedSet));
			Assert.True(saved.m_longSessionSended);
		}
	}
}
