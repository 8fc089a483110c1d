using UnityEngine;

/// <summary>
/// The asset that holds the game's ad configs.
/// </summary>
[CreateAssetMenu]
public class RaldetraAllConfigData : ScriptableSingleton<RaldetraAllConfigData>
{
	public RaldetraAdsConfig RaldetraAdsConfig;
}
