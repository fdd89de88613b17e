// Stands in for Prime31's Etcetera for Android (local notifications): scheduled notifications are kept in a list and
// logged.
using System.Collections.Generic;

public class EtceteraAndroid
{
    public class Notification
    {
        public int id;

        public long secondsFromNow;

        public string title;

        public string subtitle;

        public string tickerText;

        public string extraData;
    }

    static int lastId;

    /// <summary>Notifications scheduled and not cancelled.</summary>
    public static readonly List<Notification> scheduledNotifications = new List<Notification>();

    /// <summary>Returns the notification's id: requestCode, or a new one when it is -1.</summary>
    public static int scheduleNotification(long secondsFromNow, string title, string subtitle, string tickerText, string extraData, int requestCode = -1)
    {
        int id = requestCode != -1 ? requestCode : ++lastId;
        scheduledNotifications.RemoveAll(n => n.id == id);
        scheduledNotifications.Add(new Notification { id = id, secondsFromNow = secondsFromNow, title = title, subtitle = subtitle, tickerText = tickerText, extraData = extraData });
        UnityEngine.Debug.Log("[notification] in " + secondsFromNow + " s: " + title + " - " + subtitle);
        return id;
    }

    public static void cancelNotification(int id)
    {
        scheduledNotifications.RemoveAll(n => n.id == id);
    }

    public static void cancelAllNotifications()
    {
        scheduledNotifications.Clear();
    }
}
