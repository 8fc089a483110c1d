/// <summary>
/// The analytics events of the ads shown.
/// </summary>
public static class AdsAnalytics
{
	/// <summary>
	/// Each call builds a new event, adds the network and placement as parameters, and passes it to
	/// AnalyticsManager.EmitEvent with true.
	/// </summary>
	public static void VideoShow(string network, string placement)
	{
		AnalyticsEvent analyticsEvent = new AnalyticsEvent("video_show");
		analyticsEvent.AddParameter("network", network);
		analyticsEvent.AddParameter("placement", placement);
		AnalyticsManager.EmitEvent(analyticsEvent, true);
	}

	/// <summary>
	/// Works like VideoShow, but sends only the network, under banner_show.
	/// </summary>
	public static void BannerShow(string network)
	{
		AnalyticsEvent analyticsEvent = new AnalyticsEvent("banner_show");
		analyticsEvent.AddParameter("network", network);
		AnalyticsManager.EmitEvent(analyticsEvent, true);
	}
}
