using System;
using LocalNotifications;

/// <summary>
/// Schedules and cancels the phone's local notifications by id (100 daily challenge, 200 fuel,
/// 500 spin wheel). The delay is counted from now.
/// </summary>
public class LocalNotificationService
{
    private static LocalNotificationService _instance;

    public static LocalNotificationService Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new LocalNotificationService();
            }

            return _instance;
        }
    }

    public void ScheculeLocalNotification(int id, string title, string message, int delaySeconds)
    {
        NotificationDevice.Schedule(id, title, message, DateTime.Now.AddSeconds(delaySeconds));
    }

    public void CancelScheculedLocalNotification(int id)
    {
        NotificationDevice.Cancel(id);
    }

    public void CancelAllScheculedLocalNotifications()
    {
        NotificationDevice.CancelAll();
    }
}
