/*
 * Times one named Flurry event: Start logs it as timed and registers it with FlurryHelper, and End
 * adds the elapsed time as a parameter, closes the event and unregisters it. Each of these runs at
 * most once per instance.
 */
using Flurry.Analytics;
using System;

namespace PrinoZa.Flurry
{
	public class FlurryTimedEvent : FlurryEventBase
	{
		private DateTime? started = null;
		private DateTime? ended = null;

		public FlurryTimedEvent(string name)
			: base(name)
		{
		}

		public void Start()
		{
			if (started == null)
			{
				started = DateTime.UtcNow;
				FlurryAgent.LogEvent(Name, Parameters, true);
				FlurryHelper.AddTimedEvent(Name, this);
			}
		}

		public void End()
		{
			if (started != null && ended == null)
			{
				ended = DateTime.UtcNow;
				Parameters.Add(new Parameter("Event duration", (ended.Value - started.Value).ToString()));
				FlurryAgent.EndTimedEvent(Name, Parameters);
				FlurryHelper.RemoveTimedEvent(Name);
			}
		}
	}
}
