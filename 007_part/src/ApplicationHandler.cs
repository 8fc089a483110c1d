/// <summary>
/// App-wide flags of the ads: whether an interstitial is on screen, and whether audio is muted while an ad shows.
/// </summary>
public static class ApplicationHandler
{
	public static bool IsInterstitialShow;

	public static bool MuteMusic = true;
}
