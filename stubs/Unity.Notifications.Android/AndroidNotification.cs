// Unity.Notifications.Android notification, channel and intent data: plain stand-ins that keep their values.
using System;

namespace Unity.Notifications.Android
{
	/// <summary>
	/// These are numbered 0 to 3 here; the package uses Android's values: Low 2, Default 3, High 4.
	/// </summary>
	public enum Importance { None, Low, Default, High }

	public struct AndroidNotificationChannel
	{
		public string Id { get; set; }
		public string Name { get; set; }
		public string Description { get; set; }
		public Importance Importance { get; set; }
	}

	public struct AndroidNotification
	{
		public string Title { get; set; }
		public string Text { get; set; }
		public DateTime FireTime { get; set; }
	}

	public class AndroidNotificationIntentData
	{
		public AndroidNotificationIntentData(int id, string channelId, AndroidNotification notification)
		{
			Id = id;
			Channel = channelId;
			Notification = notification;
		}

		public int Id { get; }
		public string Channel { get; }
		public AndroidNotification Notification { get; }
	}
}
