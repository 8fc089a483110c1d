/*
 * Builds the notification manager object at runtime and fills its reminder list with three
 * reminder assets. Each asset carries a title, a body text, a fire time and the conditions that
 * gate it. Conditions are created once and can be shared: the night window goes to two reminders.
 * Reminder assembles each asset, and BuildNotifications hands the finished list to the manager
 * through chained Set calls.
 */
using System.Collections.Generic;
using NotificationSystem.Scripts.Data;
using NotificationSystem.Scripts.Data.Conditions;
using NotificationSystem.Scripts.Data.Configs;
using NotificationSystem.Scripts.Data.NotificationData;
using NotificationSystem.Scripts.Enums;
using NotificationSystem.Scripts.Managers;
using UnityEngine;

namespace Start
{
	public static partial class StartScene
	{
		/// <summary>NotificationManager with its config and the reminders it schedules, as the scene and the config assets hold them.</summary>
		private static void BuildNotifications()
		{
			// The window runs from 22:00 to 08:00, so it wraps past midnight. This one instance
			// gates both the daily reminder and the come-back reminder.
			var night = ScriptableObject.CreateInstance<NightModeCondition>()
				.Set("m_notSendingFrom", new TimeData { hours = 22 })
				.Set("m_notSendingTo", new TimeData { hours = 8 });
			var didntPlayed = ScriptableObject.CreateInstance<DidntPlayedCondition>();
			// The condition is set to 48 hours, which is two full days.
			didntPlayed.periodInHours = 48;

			// The manager gets a freshly created config with its default values and no fields
			// changed.
			new GameObject("NotificationManager").AddComponent<NotificationManager>()
				.Set("m_config", ScriptableObject.CreateInstance<NotificationConfig>())
				.Set("m_notifications", new List<NotificationData>
				{
					Reminder("FirstSessionReminder", "Your bomb is still ticking", "Come back and finish defusing it!", WeekDayType.AnyDay, 17,
						ScriptableObject.CreateInstance<FirstSessionCondition>()),
					Reminder("DailyReminder", "New bombs today", "Fresh bombs are waiting to be defused.", WeekDayType.AnyDay, 10,
						ScriptableObject.CreateInstance<FirstDailySessionCondition>(), night),
					Reminder("ComeBackReminder", "We miss you", "A bomb is waiting for an expert. Defuse it!", WeekDayType.Saturday, 12,
						didntPlayed, night)
				});
		}

		/// <summary>A reminder asset: its texts, its fire time (day and UTC hour) and its conditions.</summary>
		private static NotificationData Reminder(string name, string title, string text, WeekDayType day, int hoursUtc, params NotificationCondition[] conditions)
		{
			// The local is typed as object so the Set calls below and the m_fireTimeData
			// assignment all act on this one instance. If FireTimeData were a value type, a typed
			// local would instead be copied into each call.
			object fireTime = new FireTimeData();
			// The return values are discarded because each Set mutates the instance that fireTime
			// already references.
			fireTime.Set("m_day", day).Set("m_hours", hoursUtc).Set("m_minutes", 0);
			var reminder = ScriptableObject.CreateInstance<DefaultNotificationData>()
				.Set("m_title", title)
				.Set("m_subTitle", text)
				.Set("m_fireTimeData", fireTime)
				.Set("m_conditions", new List<NotificationCondition>(conditions));
			reminder.name = name;
			return reminder;
		}
	}
}
