// Stand-in for VoxelBusters Native Plugins' local notifications: nothing reaches the phone; the service
// keeps what is scheduled in Scheduled and prints one line per notification.
using System;
using System.Collections;
using System.Collections.Generic;

namespace VoxelBusters.NativePlugins
{
	[Flags]
	public enum NotificationType { Badge = 1, Sound = 2, Alert = 4 }

	public enum eNotificationRepeatInterval { NONE }

	public class CrossPlatformNotification
	{
		public class iOSSpecificProperties
		{
			public bool HasAction;
			public string AlertAction;
		}

		public class AndroidSpecificProperties
		{
			public string ContentTitle;
			public string TickerText;
			public string CustomSound;
			public string LargeIcon;
		}

		public string AlertBody;
		public DateTime FireDate;
		public eNotificationRepeatInterval RepeatInterval;
		public IDictionary UserInfo;
		public iOSSpecificProperties iOSProperties;
		public AndroidSpecificProperties AndroidProperties;
	}

	public class NotificationService
	{
		public NotificationType RegisteredTypes;
		public List<CrossPlatformNotification> Scheduled = new List<CrossPlatformNotification>();

		/// <summary>
		/// In this stub, registering only stores the types; the plugin registers them with the
		/// device, which on iOS asks the user for permission.
		/// </summary>
		public void RegisterNotificationTypes(NotificationType types)
		{
			RegisteredTypes = types;
		}

		public void CancelAllLocalNotification()
		{
			Scheduled.Clear();
		}

		public void ScheduleLocalNotification(CrossPlatformNotification notification)
		{
			Scheduled.Add(notification);
			Console.WriteLine("Notification scheduled for " + notification.FireDate.ToString("yyyy-MM-dd HH:mm:ss") + ": " + notification.AlertBody);
		}
	}
}
