using System;
using UnityEngine;
using UnityEngine.UI;

public class SkipLevelUI : MonoBehaviour
{
	[Space, SerializeField]
	private float m_delay_skip;

	/// <summary>
	/// Raised when the skip is granted; the game moves on to the next level.
	/// </summary>
	public event Action OnSkipLevelEvent;

	public void SkipLevel()
	{
		// The skip waits m_delay_skip seconds before the ad check runs.
		this.DelayedCall(m_delay_skip, () => { CallEvent(); });

		void CallEvent()
		{
			Action AdRewardedEvent = () =>
			{
				OnSkipLevelEvent?.Invoke();
			};

			Action AdEvent = () => { };

			Action<IronSourceError> failedEvent = (error) => { };


			// An ad plays only when a video can be shown; otherwise the skip fires at once. Only the
			// reward callback raises the skip.
			if (RaldetraAdsManagerProxy.GetCantShow() == RaldetraAdsManagerProxy.CantShowReason.None)
			{
				RaldetraAdsManagerProxy.TryShowRewardedVideo(null, AdEvent, AdRewardedEvent, failedEvent, "skip_level");
			}
			else
			{
				AdRewardedEvent();
			}
		}
	}
}
