using UnityEngine;

namespace Start
{
	public static partial class StartScene
	{
		private static RaldetraAdsConfig s_adsConfig;

		/// <summary>The ad settings asset, as RaldetraAllConfigData holds it: one asset, which its users and the remote configs share.</summary>
		public static RaldetraAdsConfig AdsConfig()
		{
			if (s_adsConfig != null)
				return s_adsConfig;
			var config = s_adsConfig = ScriptableObject.CreateInstance<RaldetraAdsConfig>();
			config.startInterstitialTimeout = 30f;
			config.interstitialTimeout = 45f;
			config.showInterBeforeRateUs = true;
			config.showInterOnAppStart = false;
			config.showInterOnStartAfterSession = 3;
			config.loadBannerOnStart = false;
			config.ReloadBannerAdInSeconds = 20;
			config.BannerHorizontalAlignment = 0.5f;
			config.BannerVerticalAlignment = 0f;
			return config;
		}

		/// <summary>
		/// The ads and analytics objects of the start scene: the app's keys, the analytics dispatcher and its
		/// backends, the ad managers, the AppsFlyer start, the UA events and the ad network's test suite.
		/// </summary>
		private static void BuildAds()
		{
			var config = AdsConfig();
			var allConfigs = ScriptableObject.CreateInstance<RaldetraAllConfigData>();
			allConfigs.RaldetraAdsConfig = config;
			EngineHost.RegisterResource(nameof(RaldetraAllConfigData), allConfigs);

			var data = ScriptableObject.CreateInstance<RaldetraAdsData>();
			data.BundleID = "com.example.game";
			data.AppstoreAppID = "1000000000";
			data.AppsFlyerKey = "appsflyer-dev-key";
			data.IronSourceAndroidKey = "ironsource-android-key";
			data.IronSourceIosKey = "ironsource-ios-key";
			data.AdMobAndroidApplicationId = "admob-android-app-id";
			data.AdMobIosApplicationId = "admob-ios-app-id";

			new GameObject("RaldetraDataController").AddComponent<RaldetraDataController>().RaldetraAdsData = data;

			var analytics = new GameObject("Analytics");
			analytics.AddComponent<RaldetraAdsAnalytics>().Set("m_SessionStartNewDurationSeconds", 1800);
			analytics.AddComponent<FacebookAnalyticsManager>();
			analytics.AddComponent<FirebaseAnalyticsManager>();
			analytics.AddComponent<AppMetricaAnalyticsManager>();
			analytics.AddComponent<AppsflyerAnalyticsManager>();

			new GameObject("AdManager").AddComponent<AdManager>().RaldetraAdsConfig = config;
			new GameObject("RaldetraAdsManager").AddComponent<RaldetraAdsManager>()
				.Set("m_isForceTestEnabled", false);
			new GameObject("AppsFlyerMan").AddComponent<AppsFlyerMan>().RaldetraAdsData = data;
			new GameObject("UAEventsController").AddComponent<UAEventsController>();
			new GameObject("DebToDevTool").AddComponent<DebToDevTool>();
		}
	}
}
