// Stand-in for JALNEDOR.LocalNotification (device local notifications): records and prints what is scheduled.
using System.Collections.Generic;
using UnityEngine;

namespace JALNEDOR
{
    public static class LocalNotification
    {
        public static readonly List<string> Scheduled = new List<string>();

        public static void SetNotificationAndroid(int id, string title, string message, string smallIcon, string largeIcon, int delaySeconds, bool sound)
        {
            string notification = id + " in " + delaySeconds + "s: " + title + " / " + message;
            Scheduled.Add(notification);
            Debug.Log("LocalNotification " + notification);
        }

        public static void CancelAllLocalNotifications()
        {
            Scheduled.Clear();
            Debug.Log("LocalNotification cancel all");
        }
    }
}
