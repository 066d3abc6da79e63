// Stand-in for Stan's Assets Android Native local notifications (SA.Android.Notifications): keeps the scheduled
// notifications in a list and logs; nothing is shown. Plain; not the real plugin.
using System.Collections.Generic;
using UnityEngine;

namespace SA.Android.Notifications
{
    /// <summary>
    /// The one instance of T, created on first use.
    /// </summary>
    public class SA_Singleton<T> where T : class, new()
    {
        private static T _instance;

        public static T instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new T();
                }
                return _instance;
            }
        }
    }

    public class AndroidNotificationManager : SA_Singleton<AndroidNotificationManager>
    {
        public class LocalNotification
        {
            public int Id;
            public string Title;
            public string Message;
            public int Seconds;
        }

        /// <summary>
        /// Stand-in only: the notifications scheduled and not cancelled, oldest first.
        /// </summary>
        public readonly List<LocalNotification> Scheduled = new List<LocalNotification>();

        private int lastId;

        /// <summary>
        /// Returns the new notification's id (1, 2, ...).
        /// </summary>
        public int ScheduleLocalNotification(string title, string message, int seconds)
        {
            lastId++;
            Scheduled.Add(new LocalNotification { Id = lastId, Title = title, Message = message, Seconds = seconds });
            Debug.Log("AndroidNotificationManager: scheduled " + lastId + " \"" + title + "\" \"" + message + "\" in "
                + seconds + " s");
            return lastId;
        }

        public void CancelAllLocalNotifications()
        {
            Debug.Log("AndroidNotificationManager: cancelled " + Scheduled.Count + " notifications");
            Scheduled.Clear();
        }
    }
}
