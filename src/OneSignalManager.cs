/*
 * Initializes the OneSignal push SDK on Start, registers HandleNotificationOpened for opened
 * notifications, and shows notifications that arrive while the app is in focus as system
 * notifications.
 */
using OneSignalPush;
using UnityEngine;

public class OneSignalManager: MonoBehaviour
{
    private void Start()
    {
        OneSignal.StartInit("YOUR_ONESIGNAL_APP_ID")
            .HandleNotificationOpened(HandleNotificationOpened)
            .EndInit();
        OneSignal.inFocusDisplayType = OneSignal.OSInFocusDisplayOption.Notification;
    }

    static OneSignal.NotificationOpened messageReceivedDelegate;
    
    static void HandleNotificationOpened(OSNotificationOpenedResult result)
    {
        
    }
}
