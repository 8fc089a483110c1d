using UnityEngine;

/// <summary>
/// Starts the AppsFlyer SDK with the keys set on this component and reports one app launch.
/// </summary>
public class AppsFlyerMan : MonoBehaviour {

	// -- Public class fields --

	public RaldetraAdsData RaldetraAdsData;

	/**
	 * Mono behaviour function Start
	 */
	void Start () 
	{
		AppsFlyer.initSDK (RaldetraAdsData.AppsFlyerKey, RaldetraAdsData.AppstoreAppID);			
		AppsFlyer.trackAppLaunch ();
	}
}
