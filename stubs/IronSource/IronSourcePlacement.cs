// ironSource ads SDK (IronSourcePlacement): plain stand-in; the placement an ad was shown for.
public class IronSourcePlacement
{
	private readonly string m_placementName;

	public IronSourcePlacement(string placementName) => m_placementName = placementName;

	public string getPlacementName() => m_placementName;
}
