/*
 * Schedules one Android reminder notification showing the player's mission completion percentage.
 * On Awake and after every mission success, all shown and scheduled notifications are cancelled
 * and a new one is scheduled after a short Invoke delay, so only the newest reminder is pending.
 * The percentage comes from the MissionManager counts for all three mission types.
 */
using UnityEngine;
using Unity.Notifications.Android;
using UnityEngine.UI;

public class Notifications : MonoBehaviour
{
    public Button testButton;
    public MissionManager missionManager;

    const string CHANNEL_ID = "belralin_top_speed_racing";
    const string title = "Making progress!";

    void Awake()
    {
        Mission.OnMissionSuccess += MissionSuccess;

        AndroidNotificationCenter.CancelAllNotifications();
        AndroidNotificationCenter.CancelAllScheduledNotifications();
        // The two-second delay gives MissionManager time to be ready before its counts are read.
        Invoke(nameof(ScheduleNotifications), 2);
    }

    void OnDestroy()
    {
        Mission.OnMissionSuccess -= MissionSuccess;
    }

    void MissionSuccess(int _args)
    {
        AndroidNotificationCenter.CancelAllNotifications();
        AndroidNotificationCenter.CancelAllScheduledNotifications();
        // Cancelling before rescheduling keeps at most one reminder pending, carrying the latest
        // percentage.
        Invoke(nameof(ScheduleNotifications), 1);
    }

    public void ScheduleNotifications()
    {
        var notificationChannel = new AndroidNotificationChannel
        {
            Id = CHANNEL_ID,
            Name = "BELRALIN Top Speed Racing",
            Importance = Importance.High,
            Description = "Play Reminder"
        };

        // The channel is registered on every call, before each send.
        AndroidNotificationCenter.RegisterNotificationChannel(notificationChannel);

        var notification = new AndroidNotification();

        float percent = GetCompletedPercentage();
        // At 99 percent or more nothing is scheduled, and since everything was cancelled
        // beforehand, no reminder remains.
        if (percent < 99)
        {
            // The integer Random.Range excludes its upper bound, so any index from 0 to 2 can be
            // picked.
            string message = string.Format(MESSAGES[UnityEngine.Random.Range(0, MESSAGES.Length)], percent);

            notification.Title = title;
            notification.Text = message;
            // Fires three days after scheduling, in local time.
            notification.FireTime = System.DateTime.Now.AddDays(3);
            notification.LargeIcon = "icon_l";
            notification.SmallIcon = "icon_s";
            notification.Style = NotificationStyle.BigTextStyle;

            AndroidNotificationCenter.SendNotification(notification, CHANNEL_ID);
        }
    }

    float GetCompletedPercentage()
    {
        int completedMissions = missionManager.GetCompletedDeliveryMissionsCount()
            + missionManager.GetCompletedDriftMissionsCount()
            + missionManager.GetCompletedParkourMissionsCount();
        int allMissions = missionManager.GetDeliveryMissionsCount()
            + missionManager.GetDriftMissionsCount()
            + missionManager.GetParkourMissionsCount();

        // Integer math truncates before the float conversion: 7 of 30 gives 700 / 30 = 23; with no
        // missions it returns 0.
        return allMissions > 0 ? completedMissions * 100 / allMissions : 0;
    }

    readonly string[] MESSAGES = { 
        "Congrats for {0}% game completion! Let's increase that!",
        "You have {0}% game completion! Let's race some more!",
        "Current progress: {0}%. Your cars are waiting for you!",
    };
}
