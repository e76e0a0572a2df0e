/*
 * Holds notification entry points; every method body is empty, so calling any of them has no
 * effect.
 */
using UnityEngine;

public class NotificationUtil
{
    private const string NOTIFICATION_ID = "notificationID";

    public static void Init()
    {
    }

    public static void StartNotificationService(string title, string content, int notificationID, long timeInterval)
    {
    }

    public static void ClearNotification()
    {
    }

    public static void CheckedUserInfo()
    {
    }
}
