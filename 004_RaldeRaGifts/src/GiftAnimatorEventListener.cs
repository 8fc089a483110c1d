using System;
using System.Collections.Generic;
using UnityEngine;

public class GiftAnimatorEventListener : MonoBehaviour
{
	/// <summary>
	/// Raised when a gift's opening animation finishes.
	/// </summary>
	public event Action OnGiftOpenFinishedEvent;

	/// <summary>
	/// The gift animation's events by name; each holds the listeners for its next raise.
	/// </summary>
	public Dictionary<string, EventInvoker> EventInvokers { get; } = new Dictionary<string, EventInvoker>
	{
		{ RaldeRa.Gifts.Constant.AnimatorEvents.OnShowReward, new EventInvoker() },
		{ RaldeRa.Gifts.Constant.AnimatorEvents.OnOpenComplete, new EventInvoker() }
	};

	/// <summary>
	/// Called by the animation clips' events with the event's name.
	/// </summary>
	public void OnAnimationEvent(string eventName)
	{
		EventInvokers[eventName].Invoke();
		if (eventName == RaldeRa.Gifts.Constant.AnimatorEvents.OnOpenComplete)
			OnGiftOpenFinishedEvent?.Invoke();
	}

	public class EventInvoker
	{
		private readonly List<Action> m_listeners = new List<Action>();

		/// <summary>
		/// The listener runs on the next raise only.
		/// </summary>
		public void AddListenerOnce(Action listener)
		{
			m_listeners.Add(listener);
		}

		public void Invoke()
		{
			Action[] listeners = m_listeners.ToArray();
			m_listeners.Clear();
			foreach (Action listener in listeners)
				listener();
		}
	}
}
