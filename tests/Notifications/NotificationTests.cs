/*
 * Tests the notification manager's reminders and the session statistics it keeps. The Android
 * notification center's sent list, channels and last intent are read back as test state. Launch
 * clears the in-memory leave time before starting, so every launch is a new run rather than a
 * resume. ReminderAt builds a reminder from a local time of day but stores its fire time in UTC.
 * Pause broadcasts stand for the app going to the background and back, and the last-played and
 * delivered dates in the prefs are rewritten to act out a new day.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NotificationSystem.Scripts.Data;
using NotificationSystem.Scripts.Data.Conditions;
using NotificationSystem.Scripts.Data.NotificationData;
using NotificationSystem.Scripts.Enums;
using NotificationSystem.Scripts.Extensions;
using NotificationSystem.Scripts.Managers;
using Start;
using Unity.Notifications.Android;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests.Notifications
{
	public class NotificationTests
	{
		private const string FirstSessionTitle = "Your bomb is still ticking";
		private const string DailyTitle = "New bombs today";
		private const string ComeBackTitle = "We miss you";

		/// <summary>A new run of the app on the given data folder: the session times kept in memory start empty.</summary>
		private static void Launch(string folder = null)
		{
			// A leave time left over from an earlier test could otherwise make this start count as
			// a resume.
			NotificationStatistics.LeaveSessionDateTime = default;
			Player.Start(folder);
		}

		private static List<AndroidNotificationIntentData> Sent(string title) =>
			AndroidNotificationCenter.Notifications.Where(n => n.Notification.Title == title).ToList();

		private static NotificationData Reminder(string name) =>
			Player.Field<List<NotificationData>>(Object.FindObjectOfType<NotificationManager>(), "m_notifications").Single(r => r.name == name);

		/// <summary>A reminder firing at the given local time of day, with the given conditions.</summary>
		private static NotificationData ReminderAt(int localHour, int localMinute, params NotificationCondition[] conditions)
		{
			// The local zone's current offset from UTC, in minutes.
			int offset = (int)TimeZoneInfo.Local.GetUtcOffset(DateTime.Now).TotalMinutes;
			// Turns local minutes of the day into UTC minutes wrapped into 0 to 1439. For example,
			// 08:00 at UTC+14 gives 480 − 840 = −360; the C# remainder keeps −360, adding 1440
			// gives 1080, which is 18:00 UTC.
			int utc = ((localHour * 60 + localMinute - offset) % 1440 + 1440) % 1440;
			object fireTime = new FireTimeData();
			// Sets the fire time by field name: any day, at the converted UTC hour and minute.
			fireTime.Set("m_day", WeekDayType.AnyDay).Set("m_hours", utc / 60).Set("m_minutes", utc % 60);
			var reminder = ScriptableObject.CreateInstance<DefaultNotificationData>()
				.Set("m_fireTimeData", fireTime)
				.Set("m_conditions", new List<NotificationCondition>(conditions));
			// Named so that its delivered date is stored under NS_delivered_date_TestReminder, the
			// key the tests below write.
			reminder.name = "TestReminder";
			return reminder;
		}

		[Fact]
		public void StartAndEachPauseSendTheAllowedRemindersOnceOnTheChannel()
		{
			// Clearing the channels first shows that the launch registers channel_id itself.
			AndroidNotificationCenter.Channels.Clear();
			Launch();

			Assert.True(AndroidNotificationCenter.Channels.ContainsKey("channel_id"));
			var sent = Assert.Single(Sent(FirstSessionTitle));
			Assert.Equal("channel_id", sent.Channel);
			Assert.Equal("Come back and finish defusing it!", sent.Notification.Text);
			// The sent fire time equals the reminder's computed one and lies in the future.
			Assert.Equal(Reminder("FirstSessionReminder").FireTimeData.FireTime, sent.Notification.FireTime);
			Assert.True(sent.Notification.FireTime > DateTime.Now);
			// The come-back reminder is not sent until the app is paused.
			Assert.Empty(Sent(ComeBackTitle));

			// A pause sends the daily and come-back reminders once each, without sending the
			// first-session reminder again.
			EngineHost.Broadcast("OnApplicationPause", true);

			Assert.Single(Sent(FirstSessionTitle));
			Assert.Single(Sent(DailyTitle));
			Assert.Equal("A bomb is waiting for an expert. Defuse it!", Assert.Single(Sent(ComeBackTitle)).Notification.Text);
			Assert.Empty(EngineHost.Exceptions);
		}

		[Fact]
		public void AWeekdayReminderFiresOnItsUtcDayWhereTheLocalDateIsAheadOfUtc()
		{
			string zone = Environment.GetEnvironmentVariable("TZ");
			// Switches the process to the UTC+14 zone and clears the cached zone data so
			// TimeZoneInfo.Local picks it up. Both are restored in finally.
			Environment.SetEnvironmentVariable("TZ", "Pacific/Kiritimati");
			TimeZoneInfo.ClearCachedData();
			try
			{
				Launch();
				Assert.Equal(14, TimeZoneInfo.Local.GetUtcOffset(DateTime.UtcNow).TotalHours);

				// In UTC, the come-back reminder falls on a Saturday at 12:00 within the next
				// seven days, even though the local date there is a day ahead.
				DateTime fireTime = Reminder("ComeBackReminder").FireTimeData.FireTime.ToUniversalTime();
				Assert.Equal(DayOfWeek.Saturday, fireTime.DayOfWeek);
				Assert.Equal(12, fireTime.Hour);
				Assert.InRange(fireTime - DateTime.UtcNow, TimeSpan.Zero, TimeSpan.FromDays(7));
			}
			finally
			{
				Environment.SetEnvironmentVariable("TZ", zone);
				TimeZoneInfo.ClearCachedData();
			}
		}

		[Fact]
		public void FirstSessionAndFirstDailySessionRemindersAreSentOnlyInTheirSessions()
		{
			string folder = Player.NewDataFolder();
			Launch(folder);
			Assert.Single(Sent(FirstSessionTitle));
			Assert.Single(Sent(DailyTitle));

			// A second launch on the same folder is neither a first session nor a day's first
			// session.
			Launch(folder);

			Assert.Empty(Sent(FirstSessionTitle));
			Assert.Empty(Sent(DailyTitle));
		}

		[Fact]
		public void FirstDailySessionReminderComesBackOnANewDayButNotOnceDeliveredToday()
		{
			string folder = Player.NewDataFolder();
			Launch(folder);
			Launch(folder);
			Assert.Empty(Sent(DailyTitle));

			// Moving the last-played date back to yesterday makes the next launch the first
			// session of a new day.
			CustomPlayerPrefs.SetDateTime("NS_last_played_date", DateTime.Today.AddDays(-1));
			Launch(folder);
			Assert.Single(Sent(DailyTitle));

			var reminder = ReminderAt(DateTime.Now.Hour, DateTime.Now.Minute, ScriptableObject.CreateInstance<FirstDailySessionCondition>());
			// Delivered today, the reminder is refused; delivered yesterday, it is allowed. Asking
			// twice still allows it, so the check records no delivery.
			NotificationStatistics.SetDateTime("NS_delivered_date_TestReminder", DateTime.Today);
			Assert.False(reminder.IsCanSendNotification());
			NotificationStatistics.SetDateTime("NS_delivered_date_TestReminder", DateTime.Today.AddDays(-1));
			Assert.True(reminder.IsCanSendNotification());
			Assert.True(reminder.IsCanSendNotification());
		}

		[Fact]
		public void DidntPlayedReminderIsSentOnlyWithinItsPeriodAfterThePause()
		{
			Launch();
			var condition = ScriptableObject.CreateInstance<DidntPlayedCondition>();
			// With a 48-hour period, leaving 47 hours ago allows the reminder and leaving 49 hours
			// ago refuses it.
			condition.periodInHours = 48;
			var reminder = ReminderAt(12, 0, condition);

			NotificationStatistics.LeaveSessionDateTime = DateTime.UtcNow.AddHours(-47);
			Assert.True(reminder.IsCanSendNotification());
			NotificationStatistics.LeaveSessionDateTime = DateTime.UtcNow.AddHours(-49);
			Assert.False(reminder.IsCanSendNotification());
		}

		[Theory]
		[InlineData(23, 0, false)]
		[InlineData(7, 59, false)]
		[InlineData(8, 0, true)]
		[InlineData(12, 0, true)]
		public void NightModeRefusesRemindersFiringWithinTheNightAcrossMidnight(int hour, int minute, bool allowed)
		{
			// A night from 22:00 to 08:00 wraps past midnight. 23:00 and 07:59 are refused, while
			// 08:00 is allowed, so the end hour itself is outside the night.
			var night = ScriptableObject.CreateInstance<NightModeCondition>()
				.Set("m_notSendingFrom", new TimeData { hours = 22 })
				.Set("m_notSendingTo", new TimeData { hours = 8 });

			Assert.Equal(allowed, ReminderAt(hour, minute, night).IsCanSendNotification());
		}

		[Fact]
		public void NightModeWithinOneDayRefusesOnlyItsHours()
		{
			// A quiet span from 13:00 to 15:00 within one day refuses 14:00 and allows 23:00.
			var quiet = ScriptableObject.CreateInstance<NightModeCondition>()
				.Set("m_notSendingFrom", new TimeData { hours = 13 })
				.Set("m_notSendingTo", new TimeData { hours = 15 });

			Assert.False(ReminderAt(14, 0, quiet).IsCanSendNotification());
			Assert.True(ReminderAt(23, 0, quiet).IsCanSendNotification());
		}

		[Fact]
		public void SessionsAreCountedAndADailySessionAfterOverAnHourAway()
		{
			string folder = Player.NewDataFolder();
			Launch(folder);
			Assert.Equal(1, NotificationStatistics.SessionsCount);
			Assert.Equal(1, NotificationStatistics.DailySessionsCount);
			Assert.Equal(DateTime.Today, CustomPlayerPrefs.GetDateTime("NS_last_played_date", default));

			// A short pause and resume counts one more session but no new daily session.
			EngineHost.Broadcast("OnApplicationPause", true);
			EngineHost.Broadcast("OnApplicationPause", false);
			Assert.Equal(2, NotificationStatistics.SessionsCount);
			Assert.Equal(1, NotificationStatistics.DailySessionsCount);

			EngineHost.Broadcast("OnApplicationPause", true);
			// Setting the leave time to 61 minutes ago makes the resume count as a daily session
			// too.
			NotificationStatistics.LeaveSessionDateTime = DateTime.UtcNow.AddMinutes(-61);
			EngineHost.Broadcast("OnApplicationPause", false);
			Assert.Equal(3, NotificationStatistics.SessionsCount);
			Assert.Equal(2, NotificationStatistics.DailySessionsCount);

			// A fresh launch counts both a session and a daily session.
			Launch(folder);
			Assert.Equal(4, NotificationStatistics.SessionsCount);
			Assert.Equal(3, NotificationStatistics.DailySessionsCount);
		}

		[Fact]
		public void DailySessionsStartAgainOnANewDayAtStartAndOnResume()
		{
			string folder = Player.NewDataFolder();
			Launch(folder);
			// With the last-played date set to yesterday, the launch starts the daily count again
			// at 1, even though it was 5.
			NotificationStatistics.DailySessionsCount = 5;
			CustomPlayerPrefs.SetDateTime("NS_last_played_date", DateTime.Today.AddDays(-1));

			Launch(folder);
			Assert.Equal(1, NotificationStatistics.DailySessionsCount);

			EngineHost.Broadcast("OnApplicationPause", true);
			// On resume, too, yesterday's date and 8 hours away put the daily count back to 1 and
			// store today as the last-played date.
			CustomPlayerPrefs.SetDateTime("NS_last_played_date", DateTime.Today.AddDays(-1));
			NotificationStatistics.LeaveSessionDateTime = DateTime.UtcNow.AddHours(-8);
			EngineHost.Broadcast("OnApplicationPause", false);
			Assert.Equal(1, NotificationStatistics.DailySessionsCount);
			Assert.Equal(DateTime.Today, CustomPlayerPrefs.GetDateTime("NS_last_played_date", default));
		}

		[Fact]
		public void OpeningTheAppFromANotificationIsReportedWithTheAccessStatus()
		{
			var statuses = new List<SubscriptionStatus>();
			int opened = 0;
			Action<SubscriptionStatus> onStatus = statuses.Add;
			Action onOpened = () => opened++;
			// Both handlers are removed in finally so that later tests do not receive these
			// events.
			NotificationEvents.OnAccessStatusChecked += onStatus;
			NotificationEvents.OnOpenFromNotification += onOpened;
			try
			{
				string folder = Player.NewDataFolder();
				Launch(folder);
				// The first launch checks access once and reports Yes.
				Assert.Equal(new[] { SubscriptionStatus.Yes }, statuses);
				Assert.True(NotificationStatistics.IsAllowStatusChecked);
				Assert.Equal(0, opened);

				// Setting the last intent to a sent first-session notification makes the next
				// launch report that it was opened from a notification.
				AndroidNotificationCenter.LastNotificationIntent = Sent(FirstSessionTitle)[0];
				Launch(folder);

				Assert.Equal(1, opened);
			}
			finally
			{
				NotificationEvents.OnAccessStatusChecked -= onStatus;
				NotificationEvents.OnOpenFromNotification -= onOpened;
				// Clearing the intent keeps later launches from counting as opened from a
				// notification.
				AndroidNotificationCenter.LastNotificationIntent = null;
			}
		}
	}
}
