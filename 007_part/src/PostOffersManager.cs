using System;
using UnityEngine;

/// <summary>
/// An in-house offer shown in place of an interstitial when none is ready. Showing it activates its
/// object; the closed action runs when the object is hidden again.
/// </summary>
public class PostOffersManager : MonoBehaviour
{
	private Action m_onClosed;

	public bool ShowOffer(Action onClosed)
	{
		if (gameObject.activeSelf)
		{
			return false;
		}
		m_onClosed = onClosed;
		gameObject.SetActive(true);
		return true;
	}

	private void OnDisable()
	{
		Action onClosed = m_onClosed;
		m_onClosed = null;
		onClosed?.Invoke();
	}
}
