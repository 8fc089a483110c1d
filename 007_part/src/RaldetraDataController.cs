using UnityEngine;

/// <summary>
/// Holds the app's store ids and ad-network keys for the scene.
/// </summary>
public class RaldetraDataController : MonoBehaviour
{
	public RaldetraAdsData RaldetraAdsData;

	public static RaldetraDataController Instance { get; private set; }

	private void Awake()
	{
		Instance = this;
	}
}
