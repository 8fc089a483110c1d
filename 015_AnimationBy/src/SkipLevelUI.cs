using System;
using Tasks;
using UnityEngine;
using UnityEngine.UI;

public class SkipLevelUI : MonoBehaviour
{
	[Space, SerializeField]
	private float m_delay_skip;

	public void SkipLevel()
	{
		// The skip waits m_delay_skip seconds before the ad check runs.
		new DelayTask(m_delay_skip, () => { CallEvent(); }).Start();

		void CallEvent()
		{
			Action AdRewardedEvent = () =>
			{
				GlobalEventManager.Instance.CastEvent(GlobalEventType.SkipLevel);
			};

			Action AdEvent = () => { };

			Action<IronSourceError> failedEvent = (error) => { };


			// An ad plays only when WantByPass is set and a video is ready; otherwise the skip
			// fires at once. Only the reward callback casts SkipLevel.
			if (CoreModule.WantByPass && IronSource.Agent.isRewardedVideoAvailable())
			{
				AdModule.ShowRewardedVideo(AdRewardedEvent, AdEvent, failedEvent);
			}
			else
			{
				AdRewardedEvent();
			}
		}
	}
}
