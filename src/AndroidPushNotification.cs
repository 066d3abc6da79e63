/*
 * Schedules a local Android notification for the next day at a set hour when the app is paused or
 * quits, and cancels all pending local notifications when it resumes. StartPushes first cancels
 * through StopPushes and then schedules one notification with a random body from
 * Names.PushBodyEveryDay. Debug builds also add two test notifications. Both public methods log
 * through responce and return early when the notification manager singleton instance is null.
 */
using UnityEngine;
using System;
using SA.Android.Notifications;

public class AndroidPushNotification : MonoBehaviour
{
    [SerializeField]
    int pushNextDayTime = 18;     //время, когда произойдет отправка уведомления

    Response responce = new Response("<color=blue>AndroidPushNotification.</color>");

    /// <summary>
    /// Pausing schedules and resuming cancels, so the reminder can only fire while the app is in
    /// the background.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
            StartPushes();
        else
            StopPushes();
    }

    void OnApplicationQuit()
    {
        StartPushes();
    }

    public void StartPushes()
    {
        if (SA_Singleton<AndroidNotificationManager>.instance == null)
        {
            responce.Log("StartPush() error : no android notification manager");
            return;
        }

        // Cancelling first means repeated pauses or a pause followed by quit do not stack several
        // daily reminders.
        StopPushes();

        //на следующий день
        DateTime date = DateTime.Now.AddDays(1);
        // Keeps tomorrow's date but sets the time to pushNextDayTime:00:00. At 22:15 with the hour
        // set to 18, the push is due at 18:00 the next day, 71100 seconds away. An hour outside
        // 0–23 makes the DateTime constructor throw.
        date = new DateTime(date.Year, date.Month, date.Day, pushNextDayTime, 0, 0, date.Kind);
        // The integer Random.Range excludes its upper bound, so any index of the array can be
        // picked. The array must not be empty.
        NewPush(Names.PushBodyEveryDay[UnityEngine.Random.Range(0, Names.PushBodyEveryDay.Length)], date);

        //debug
        if (Debug.isDebugBuild)
        {
            SA_Singleton<AndroidNotificationManager>.instance.ScheduleLocalNotification("test10sec", "message", 10);
            SA_Singleton<AndroidNotificationManager>.instance.ScheduleLocalNotification("test20sec", "message", 20);
        }
    }

    public void StopPushes()
    {
        if (SA_Singleton<AndroidNotificationManager>.instance == null)
        {
            responce.Log("StopPush() error : no android notification manager");
            return;
        }

        SA_Singleton<AndroidNotificationManager>.instance.CancelAllLocalNotifications();
    }

    static void NewPush(string alertBody, DateTime fireDate)
    {
        // The delay is the whole number of seconds from now until fireDate, with any fraction
        // dropped by the int cast.
        int notificationId = SA_Singleton<AndroidNotificationManager>.instance.ScheduleLocalNotification(alertBody, "message", (int)(fireDate - DateTime.Now).TotalSeconds);
    }
}
