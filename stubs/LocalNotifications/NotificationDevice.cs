// Stand-in for the phone's local-notification service (the OS side that the game's
// LocalNotificationService schedules on): it keeps what is scheduled, by id, and shows nothing.
using System;
using System.Collections.Generic;

namespace LocalNotifications
{
    public class ScheduledNotification
    {
        public int Id;
        public string Title;
        public string Message;
        public DateTime FireTime;
    }

    public static class NotificationDevice
    {
        static readonly Dictionary<int, ScheduledNotification> scheduled = new Dictionary<int, ScheduledNotification>();

        // Scheduling an id that is already pending replaces it, as the phone does.
        public static void Schedule(int id, string title, string message, DateTime fireTime)
        {
            scheduled[id] = new ScheduledNotification { Id = id, Title = title, Message = message, FireTime = fireTime };
        }

        public static void Cancel(int id)
        {
            scheduled.Remove(id);
        }

        public static void CancelAll()
        {
            scheduled.Clear();
        }

        // What is pending under this id, or null.
        public static ScheduledNotification Get(int id)
        {
            ScheduledNotification notification;
            scheduled.TryGetValue(id, out notification);
            return notification;
        }
    }
}
