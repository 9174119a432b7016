// Stand-in for the Android local notification plug-in (LocalNotification), the device's alarm
// service. It is a stand-in: nothing is shown; a sent notification is kept as pending, by id, until
// it is cancelled, and StandInPending lists what is pending.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class LocalNotification
{
    public enum NotificationExecuteMode
    {
        Inexact
    }

    // Stand-in only: a notification that the device keeps until its time.
    public class StandInNotification
    {
        public int id;
        public long delay;
        public DateTime fireTime;
        public string title;
        public string message;
        public Color32 bgColor;
        public bool sound;
        public bool vibrate;
        public bool lights;
        public string bigIcon;
        public NotificationExecuteMode executeMode;
    }

    private static readonly List<StandInNotification> pending = new List<StandInNotification>();

    // The delay is in seconds. A notification with the same id replaces the pending one.
    public static void SendNotification(int id, long delay, string title, string message, Color32 bgColor, bool sound, bool vibrate, bool lights, string bigIcon, NotificationExecuteMode executeMode)
    {
        pending.RemoveAll(n => n.id == id);
        pending.Add(new StandInNotification
        {
            id = id,
            delay = delay,
            fireTime = DateTime.Now.AddSeconds(delay),
            title = title,
            message = message,
            bgColor = bgColor,
            sound = sound,
            vibrate = vibrate,
            lights = lights,
            bigIcon = bigIcon,
            executeMode = executeMode
        });
        Debug.Log("LocalNotification: " + id + " in " + delay + " s: " + title);
    }

    public static void CancelNotification(int id)
    {
        pending.RemoveAll(n => n.id == id);
    }

    // Stand-in only: the pending notifications.
    public static List<StandInNotification> StandInPending()
    {
        return pending.ToList();
    }

    // Stand-in only: the device forgets every notification.
    public static void StandInReset()
    {
        pending.Clear();
    }
}
