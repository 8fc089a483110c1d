// Unity.Notifications.Android.AndroidNotificationCenter: plain stand-in for the device's notification centre; it keeps the channels registered and the notifications sent.
using System.Collections.Generic;

namespace Unity.Notifications.Android
{
	public static class AndroidNotificationCenter
	{
		private static int s_lastId;

		/// <summary>The device's channels, by id; read by the host.</summary>
		public static readonly Dictionary<string, AndroidNotificationChannel> Channels = new Dictionary<string, AndroidNotificationChannel>();

		/// <summary>The notifications sent and not cancelled; read by the host.</summary>
		public static readonly List<AndroidNotificationIntentData> Notifications = new List<AndroidNotificationIntentData>();

		/// <summary>The notification the player opened the app from; set by the host, null when the app was opened otherwise.</summary>
		public static AndroidNotificationIntentData LastNotificationIntent { get; set; }

		public static void RegisterNotificationChannel(AndroidNotificationChannel channel) => Channels[channel.Id] = channel;

		public static int SendNotification(AndroidNotification notification, string channelId)
		{
			var sent = new AndroidNotificationIntentData(++s_lastId, channelId, notification);
			Notifications.Add(sent);
			return sent.Id;
		}

		public static void CancelAllNotifications() => Notifications.Clear();

		/// <summary>No notification is displayed here, so there is none to clear.</summary>
		public static void CancelAllDisplayedNotifications()
		{
		}

		public static AndroidNotificationIntentData GetLastNotificationIntent() => LastNotificationIntent;
	}
}
