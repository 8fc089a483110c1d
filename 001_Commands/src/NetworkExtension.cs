/*
 * Reports through the callback whether the device has any network reachability at all.
 */
using System;

using UniRx;
using UnityEngine;

public static class NetworkExtension
{
	
	public static void CheckInternetConnection(Action<bool> action)
	{
		action(Application.internetReachability != NetworkReachability.NotReachable);
	}
}
