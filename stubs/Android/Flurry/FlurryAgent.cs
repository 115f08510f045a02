// Stand-in for the Flurry Analytics SDK binding (Flurry.Analytics.FlurryAgent): there is no Flurry
// service here, so the agent records what the app reports (sessions, user, events, errors) in memory.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Flurry.Analytics
{
    public static partial class FlurryAgent
    {
        /// <summary>One reported event: its name, a copy of its parameters, and how it was reported.</summary>
        public sealed class RecordedEvent
        {
            public string Name { get; internal set; }
            public List<Parameter> Parameters { get; internal set; }
            public bool Timed { get; internal set; }
            public bool Ended { get; internal set; }
        }

        private static readonly object sync = new object();
        private static readonly List<RecordedEvent> events = new List<RecordedEvent>();
        private static readonly List<string> errors = new List<string>();

        public static string ApiKey { get; private set; }
        public static string UserId { get; private set; }
        public static bool SessionActive { get; private set; }
        public static bool LogEnabled { get; private set; }

        /// <summary>A copy of the events reported so far, oldest first.</summary>
        public static List<RecordedEvent> Events
        {
            get { lock (sync) return events.ToList(); }
        }

        /// <summary>A copy of the error descriptions reported so far.</summary>
        public static List<string> Errors
        {
            get { lock (sync) return errors.ToList(); }
        }

        public static void Init(Android.Content.Context context, string apiKey)
        {
            ApiKey = apiKey;
        }

        public static void StartSession(Android.Content.Context context, string apiKey)
        {
            ApiKey = apiKey;
            SessionActive = true;
        }

        public static void EndSession(Android.Content.Context context)
        {
            SessionActive = false;
        }

        public static void SetLogEnabled(bool enabled)
        {
            LogEnabled = enabled;
        }

        public static void SetUserId(string userId)
        {
            UserId = userId;
        }

        public static void LogEvent(string name, List<Parameter> parameters)
        {
            LogEvent(name, parameters, false);
        }

        public static void LogEvent(string name, List<Parameter> parameters, bool timed)
        {
            Record(name, parameters, timed, false);
        }

        public static void EndTimedEvent(string name, List<Parameter> parameters)
        {
            Record(name, parameters, true, true);
        }

        public static void LogError(string description, Exception exception)
        {
            lock (sync) errors.Add(description);
        }

        private static void Record(string name, List<Parameter> parameters, bool timed, bool ended)
        {
            var recorded = new RecordedEvent
            {
                Name = name,
                Parameters = parameters == null ? new List<Parameter>() : new List<Parameter>(parameters),
                Timed = timed,
                Ended = ended
            };
            lock (sync) events.Add(recorded);
        }
    }
}
