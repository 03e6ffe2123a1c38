// Stand-in for Unity's Android notifications: channels and scheduled notifications are kept here;
// nothing reaches a device.
using System;
using System.Collections.Generic;

namespace Unity.Notifications.Android
{
    public enum Importance
    {
        Default,
        High
    }

    public enum NotificationStyle
    {
        None,
        BigTextStyle
    }

    public class AndroidNotificationChannel
    {
        public string Id, Name, Description;
        public Importance Importance;
    }

    public class AndroidNotification
    {
        public string Title, Text, SmallIcon, LargeIcon;
        public DateTime FireTime;
        public NotificationStyle Style;
    }

    public static class AndroidNotificationCenter
    {
        public static List<AndroidNotificationChannel> channels = new List<AndroidNotificationChannel>();
        public static List<(AndroidNotification notification, string channelId)> scheduled = new List<(AndroidNotification, string)>();

        public static void RegisterNotificationChannel(AndroidNotificationChannel channel)
        {
            channels.RemoveAll(c => c.Id == channel.Id);
            channels.Add(channel);
        }

        public static int SendNotification(AndroidNotification notification, string channelId)
        {
            scheduled.Add((notification, channelId));
            // The returned id is the list's current size, so ids repeat once a cancel clears the
            // list. Unity instead returns an id it assigns to the notification.
            return scheduled.Count;
        }

        public static void CancelAllNotifications() => scheduled.Clear();
        public static void CancelAllScheduledNotifications() => scheduled.Clear();
    }
}
