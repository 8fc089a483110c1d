/*
 * Drives the game's ad and analytics layer through the engine host. It covers rewarded videos from
 * both ad managers and from the proxy, interstitial and banner timing, and custom events reaching
 * AppMetrica, Firebase, AppsFlyer and FB. Each test begins with the local Start, which wipes what
 * the analytics SDKs recorded, so every count and lookup sees only the test's own events. Sent
 * matches an event by its name and by a piece of its JSON parameters, so one serialized key-value
 * pair is checked at a time, quotes included.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Firebase.Analytics;
using Game.Tests.Flow;
using UnityEngine;
using Xunit;

namespace Game.Tests.Ads
{
	public class AdsTests
	{
		/// <summary>
		/// Only AppMetrica's parameter reports are searched here, so an event sent to the other
		/// backends alone is never found by Sent.
		/// </summary>
		private static bool Sent(string eventName, string text = "") =>
			AppMetrica.Instance.ReportedParameters.Any(e => e.message == eventName && e.json.Contains(text));

		private static int FirebaseCount(string eventName) => FirebaseAnalytics.LoggedEvents.Count(e => e.name == eventName);

		/// <summary>Starts the game (on the data folder, a new one by default) and forgets what the analytics SDKs got so far.</summary>
		private static void Start(string folder = null)
		{
			// The records are wiped after the start rather than before it, so anything the start
			// itself reported is dropped too.
			Player.Start(folder);
			AppMetrica.Instance.ReportedEvents.Clear();
			AppMetrica.Instance.ReportedParameters.Clear();
			FirebaseAnalytics.LoggedEvents.Clear();
		}

		[Fact]
		public void RewardedVideoRewardsTheCallerMutesWhileShowingAndReportsItsPlacement()
		{
			Start();
			var volumes = new List<float>();
			// The volume is sampled at the moment each ad opens, so the list shows what the
			// listener was set to while the ad was showing.
			IronSourceEvents.onRewardedVideoAdOpenedEvent += () => volumes.Add(AudioListener.volume);
			int rewards = 0;
			var errors = new List<IronSourceError>();

			// Both managers are called before any frame runs; the two frames that follow are
			// enough for each caller to be rewarded exactly once and for no error callback to
			// fire.
			AdManager.Instance.ShowRewardedVideo(null, null, () => rewards++, errors.Add, "extra_life");
			RaldetraAdsManager.Instance.ShowRewardedVideo(null, null, () => rewards++, errors.Add, "gift_box");
			EngineHost.RunFrames(2);

			Assert.Equal(2, rewards);
			Assert.Empty(errors);
			// Zero at both openings and 1 afterwards shows that each ad mutes the listener while
			// it shows and gives the volume back when it ends.
			Assert.Equal(new[] { 0f, 0f }, volumes);
			Assert.Equal(1f, AudioListener.volume);
			Assert.True(Sent("video_show", "\"placement\":\"extra_life\""));
			Assert.True(Sent("video_show", "\"placement\":\"gift_box\""));

			// With no fill, neither manager pays a reward, each calls its error callback once (two
			// errors in all), and the volume is left at 1.
			IronSource.Agent.HasFill = false;
			AdManager.Instance.ShowRewardedVideo(null, null, () => rewards++, errors.Add, "extra_life");
			RaldetraAdsManager.Instance.ShowRewardedVideo(null, null, () => rewards++, errors.Add, "gift_box");
			Assert.Equal(2, rewards);
			Assert.Equal(2, errors.Count);
			Assert.Equal(1f, AudioListener.volume);
		}

		[Fact]
		public void InterstitialShowsOnlyAfterTheStartCooldownAndThenAfterEachTimeout()
		{
			Start();
			int closed = 0;

			// The first call comes right at start and is refused. At 29 s it is still refused, and
			// at 31 s it shows, so the start cooldown ends somewhere in (29, 31]. The close
			// callback has run before ShowInterstitial returns.
			Assert.False(AdManager.Instance.ShowInterstitial(() => closed++));
			EngineHost.RunFor(29f);
			Assert.False(AdManager.Instance.ShowInterstitial(() => closed++));
			EngineHost.RunFor(2f);
			Assert.True(AdManager.Instance.ShowInterstitial(() => closed++));
			Assert.Equal(1, closed);

			// Right after a shown ad the next one is refused again, and 46 s later it is allowed,
			// so the timeout between interstitials is at most 46 s.
			Assert.False(AdManager.Instance.ShowInterstitial(() => closed++));
			EngineHost.RunFor(46f);
			Assert.True(AdManager.Instance.ShowInterstitial(() => closed++));
			Assert.Equal(2, closed);
			Assert.Equal(1f, AudioListener.volume);
		}

		[Fact]
		public void InterstitialIsRefusedDuringTheTutorial()
		{
			Start();
			// The flag is static and outlives this test, so the finally block turns it off again
			// for the tests that follow.
			GameSession.isTutorialGoing = true;
			try
			{
				// 40 s is past the start cooldown found in the interstitial test, so the refusal
				// here can only come from the tutorial.
				EngineHost.RunFor(40f);
				Assert.False(AdManager.Instance.ShowInterstitial());
			}
			finally
			{
				GameSession.isTutorialGoing = false;
			}
		}

		[Fact]
		public void BannerShowsAndHidesAndAFailedLoadIsRetriedAfterTheConfigDelay()
		{
			Start();
			// The first load runs with no fill, so the banner is not loaded and a retry has to be
			// scheduled.
			IronSource.Agent.HasFill = false;

			AdManager.Instance.ShowBanner();
			Assert.False(IronSource.Agent.IsBannerLoaded);

			IronSource.Agent.HasFill = true;
			// Not loaded at 19 s but loaded and displayed at 27 s, so the retry delay taken from
			// the config falls in (19, 27].
			EngineHost.RunFor(19f);
			Assert.False(IronSource.Agent.IsBannerLoaded);
			EngineHost.RunFor(8f);
			Assert.True(IronSource.Agent.IsBannerLoaded && IronSource.Agent.IsBannerDisplayed);
			Assert.True(Sent("banner_show"));

			AdManager.Instance.HideBanner();
			Assert.False(IronSource.Agent.IsBannerDisplayed);
		}

		[Fact]
		public void ProxyRefusesWhileShowingAndWithinTheCooldownElseShows()
		{
			// The cooldown is cleared before the start, so a cooldown left by an earlier test
			// cannot turn the first GetCantShow into Timer.
			Player.ClearAdsCooldown();
			Start();
			var during = new List<RaldetraAdsManagerProxy.CantShowReason>();
			IronSourceEvents.onRewardedVideoAdOpenedEvent += () => during.Add(RaldetraAdsManagerProxy.GetCantShow());
			int rewards = 0, errors = 0;

			Assert.Equal(RaldetraAdsManagerProxy.CantShowReason.None, RaldetraAdsManagerProxy.GetCantShow());
			RaldetraAdsManagerProxy.TryShowRewardedVideo(null, null, () => rewards++, e => errors++, "skip_level");
			Assert.Equal(1, rewards);
			// The reason sampled while the ad is open is UnderShowing, which means the proxy
			// itself refuses a second show while one is running.
			Assert.Equal(new[] { RaldetraAdsManagerProxy.CantShowReason.UnderShowing }, during);

			Assert.Equal(RaldetraAdsManagerProxy.CantShowReason.Timer, RaldetraAdsManagerProxy.GetCantShow());
			Assert.True(RaldetraAdsManagerProxy.CantShowByTimerOrUnderShowing());
			// Within the cooldown the proxy does not show: the error callback runs once and the
			// reward count stays at 1.
			RaldetraAdsManagerProxy.TryShowRewardedVideo(null, null, () => rewards++, e => errors++, "skip_level");
			Assert.Equal((1, 1), (rewards, errors));

			EngineHost.RunFor(5.1f);
			IronSource.Agent.HasFill = false;
			// Once 5.1 s have passed the cooldown is over. Without fill the reason becomes
			// NotAvailable, and CantShowByTimerOrUnderShowing turns false, since it looks only at
			// the timer and at a running show.
			Assert.Equal(RaldetraAdsManagerProxy.CantShowReason.NotAvailable, RaldetraAdsManagerProxy.GetCantShow());
			Assert.False(RaldetraAdsManagerProxy.CantShowByTimerOrUnderShowing());

			IronSource.Agent.HasFill = true;
			RaldetraAdsManagerProxy.TryShowRewardedVideo(null, null, () => rewards++, e => errors++, "skip_level");
			Assert.Equal((2, 1), (rewards, errors));
		}

		[Fact]
		public void CustomEventReachesTheBackendsOfItsTypeWithTheStaticParametersAndTheSessionEndsOnPauseAndQuit()
		{
			Start();
			var analytics = RaldetraAdsAnalytics.Instance;
			analytics.GetStaticParamsFunc = () => new Dictionary<string, object> { { "ab_group", "b" } };

			// A UA event reaches Firebase and AppsFlyer, with its values turned to strings (3
			// becomes "3"), the static parameters merged in and a session id added; FB and
			// AppMetrica do not get it.
			analytics.CustomEvent("ua_event", new Dictionary<string, object> { { "level", 3 } }, AnalyticsType.UA);
			var firebase = FirebaseAnalytics.LoggedEvents.Single(e => e.name == "ua_event").parameters;
			Assert.Contains(firebase, p => p.Name == "level" && p.Value == "3");
			Assert.Contains(firebase, p => p.Name == "ab_group" && p.Value == "b");
			Assert.Contains(firebase, p => p.Name == AEP.SESSION_ID);
			Assert.Equal("3", AppsFlyer.Tracked.Single(e => e.name == "ua_event").values["level"]);
			Assert.DoesNotContain(FB.Logged, e => e.name == "ua_event");
			Assert.False(Sent("ua_event"));

			// An All event with null parameters still reaches all four backends, and AppMetrica's
			// copy carries the static parameters.
			analytics.CustomEvent("all_event", null, AnalyticsType.All);
			Assert.Equal(1, FirebaseCount("all_event"));
			Assert.Single(AppsFlyer.Tracked, e => e.name == "all_event");
			Assert.Single(FB.Logged, e => e.name == "all_event");
			Assert.True(Sent("all_event", "\"ab_group\":\"b\""));

			// Pausing ends the session once; quitting afterwards ends it again, which makes two
			// session-end reports.
			EngineHost.Broadcast("OnApplicationPause", true);
			Assert.Single(AppMetrica.Instance.ReportedEvents, e => e == AE.CUSTOM_SESSION_END);
			Application.Quit();
			Assert.Equal(2, AppMetrica.Instance.ReportedEvents.Count(e => e == AE.CUSTOM_SESSION_END));
		}

		[Fact]
		public void AfterARestartTheEventsCarryTheLevelAndCoinsThePlayerHas()
		{
			// The first level is won on a saved folder, and the game is then started again on that
			// folder.
			string data = Player.NewDataFolder();
			LevelTests.PlayLevel(data);
			LevelTests.SolveBomb(9f);
			LevelTests.Click("LootboxWindow/CloseButton");
			EngineHost.RunFor(1f);

			Start(data);
			Assert.True(EngineHost.RunUntil(() => LevelTests.Menu.mainScreen.activeSelf, 5f));
			Application.Quit();

			// The trailing comma stops a value that only begins with the expected digits, such as
			// 20, from matching. Coins are matched as BaseProfit written with one decimal, so a
			// profit of 100 is searched for as 100.0.
			Assert.True(Sent(AE.CUSTOM_SESSION_END, $"\"level_number\":2,"));
			Assert.True(Sent(AE.CUSTOM_SESSION_END, $"\"coins\":{(global::Start.StartScene.LevelLoop.BaseProfit):0.0},"));
		}

		[Fact]
		public void AppsFlyerStartsWithTheKeysOfItsConfig()
		{
			Start();

			// Both keys come from the game's AppsFlyer config, and the SDK has been launched
			// exactly once by this start.
			Assert.Equal("appsflyer-dev-key", AppsFlyer.DevKey);
			Assert.Equal("1000000000", AppsFlyer.AppId);
			Assert.Equal(1, AppsFlyer.Launches);
		}
	}
}
