// Stand-in for the OneSignal push SDK (OneSignalPush). It keeps what the app sets up and calls no server.
using UnityEngine;

namespace OneSignalPush;

public class OSNotificationOpenedResult { }

public static class OneSignal
{
    public enum OSInFocusDisplayOption { None, Notification }

    public delegate void NotificationOpened(OSNotificationOpenedResult result);

    public static OSInFocusDisplayOption inFocusDisplayType;
    public static string appId;
    public static NotificationOpened notificationOpened;

    public static Builder StartInit(string appId)
    {
        OneSignal.appId = appId;
        return new Builder();
    }

    public class Builder
    {
        public Builder HandleNotificationOpened(NotificationOpened handler)
        {
            notificationOpened = handler;
            return this;
        }

        public void EndInit() => Debug.Log("Push notifications set up for app " + appId);
    }
}
