// Stand-in for the Android OS parts of the daily-bonus reminder (android.app.AlarmManager,
// PendingIntent, Notification, NotificationManager, android.content.BroadcastReceiver,
// android.os.SystemClock), as far as the menu calls them. Scheduling an alarm and showing a
// notification are the OS's part: the alarm is recorded (and printed to the log), never fired.
using System;
using System.Collections.Generic;
using Android.Content;

namespace Android.App
{
    public enum AlarmType
    {
        RtcWakeup = 0,
        Rtc = 1,
        ElapsedRealtimeWakeup = 2,
        ElapsedRealtime = 3
    }

    [Flags]
    public enum PendingIntentFlags
    {
        OneShot = 1073741824,
        NoCreate = 536870912,
        CancelCurrent = 268435456,
        UpdateCurrent = 134217728
    }

    /// <summary>
    /// An intent handed to the OS to start later. Two pending intents of the same kind, request
    /// code and target are the same one, as on Android, so Cancel finds an alarm set before.
    /// </summary>
    public partial class PendingIntent : Java.Lang.Object
    {
        private PendingIntent(string kind, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            Kind = kind;
            RequestCode = requestCode;
            Intent = intent;
            Flags = flags;
        }

        public string Kind { get; private set; }
        public int RequestCode { get; private set; }
        public Intent Intent { get; private set; }
        public PendingIntentFlags Flags { get; private set; }

        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            return new PendingIntent("activity", requestCode, intent, flags);
        }

        public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            return new PendingIntent("broadcast", requestCode, intent, flags);
        }

        public override bool Equals(object obj)
        {
            var other = obj as PendingIntent;
            return other != null && other.Kind == Kind && other.RequestCode == RequestCode
                && Equals(other.Intent == null ? null : other.Intent.Component, Intent == null ? null : Intent.Component);
        }

        public override int GetHashCode()
        {
            return Kind.GetHashCode() ^ RequestCode;
        }

        public override string ToString()
        {
            return "PendingIntent {" + Kind + " #" + RequestCode + " " + Intent + " }";
        }
    }

    /// <summary>
    /// The OS's alarm service: keeps the alarms that are set, one per pending intent.
    /// </summary>
    public partial class AlarmManager : Java.Lang.Object
    {
        public const long IntervalDay = 86400000L;

        /// <summary>One scheduled alarm.</summary>
        public sealed class Alarm
        {
            public AlarmType Type { get; internal set; }
            public long TriggerAtMillis { get; internal set; }
            public long IntervalMillis { get; internal set; }
            public PendingIntent Operation { get; internal set; }
        }

        private static readonly AlarmManager instance = new AlarmManager();
        private readonly List<Alarm> alarms = new List<Alarm>();

        public static AlarmManager Instance
        {
            get { return instance; }
        }

        /// <summary>A copy of the alarms set now.</summary>
        public List<Alarm> Alarms
        {
            get { lock (alarms) return new List<Alarm>(alarms); }
        }

        public void Cancel(PendingIntent operation)
        {
            lock (alarms) alarms.RemoveAll(alarm => alarm.Operation.Equals(operation));
            Console.WriteLine("[Android] AlarmManager.Cancel " + operation);
        }

        public void SetInexactRepeating(AlarmType type, long triggerAtMillis, long intervalMillis, PendingIntent operation)
        {
            lock (alarms)
            {
                // Setting an alarm for a pending intent replaces the one set before for it.
                alarms.RemoveAll(alarm => alarm.Operation.Equals(operation));
                alarms.Add(new Alarm { Type = type, TriggerAtMillis = triggerAtMillis, IntervalMillis = intervalMillis, Operation = operation });
            }
            Console.WriteLine("[Android] AlarmManager.SetInexactRepeating " + type + " at " + triggerAtMillis + " every " + intervalMillis + " ms " + operation);
        }
    }

    public partial class Notification : Java.Lang.Object
    {
        public string ContentTitle { get; private set; }
        public string ContentText { get; private set; }
        public int SmallIcon { get; private set; }
        public bool AutoCancel { get; private set; }
        public PendingIntent ContentIntent { get; private set; }

        public override string ToString()
        {
            return "Notification { " + ContentTitle + ": " + ContentText + " }";
        }

        public partial class Builder : Java.Lang.Object
        {
            private readonly Notification notification = new Notification();

            public Builder(Context context)
            {
            }

            public Builder SetContentTitle(string title) { notification.ContentTitle = title; return this; }
            public Builder SetContentText(string text) { notification.ContentText = text; return this; }
            public Builder SetSmallIcon(int icon) { notification.SmallIcon = icon; return this; }
            public Builder SetAutoCancel(bool autoCancel) { notification.AutoCancel = autoCancel; return this; }
            public Builder SetContentIntent(PendingIntent intent) { notification.ContentIntent = intent; return this; }
            public Notification Build() { return notification; }
        }
    }

    /// <summary>The OS's notification service: a notification is printed to the log.</summary>
    public partial class NotificationManager : Java.Lang.Object
    {
        public void Notify(int id, Notification notification)
        {
            Console.WriteLine("[Android] Notify #" + id + " " + notification);
        }
    }
}

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags
    {
        NewTask = 268435456,
        SingleTop = 536870912,
        ClearTop = 67108864
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed partial class BroadcastReceiverAttribute : Attribute
    {
    }

    public abstract partial class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    public abstract partial class Context
    {
        public const string AlarmService = "alarm";
        public const string NotificationService = "notification";
    }

    public partial class Intent
    {
        public ActivityFlags Flags { get; private set; }

        public Intent SetFlags(ActivityFlags flags)
        {
            Flags = flags;
            return this;
        }
    }
}

namespace Android.OS
{
    public static partial class SystemClock
    {
        private static readonly System.Diagnostics.Stopwatch sinceStart = System.Diagnostics.Stopwatch.StartNew();

        /// <summary>Milliseconds since this process started (the device's boot, here).</summary>
        public static long ElapsedRealtime()
        {
            return sinceStart.ElapsedMilliseconds;
        }
    }
}
