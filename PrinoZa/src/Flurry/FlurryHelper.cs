/*
 * Wraps Flurry analytics calls for session start and end, user id and error logging, and keeps a
 * static, name-keyed registry of timed events. FlurryTimedEvent adds itself to that registry on
 * Start and removes itself on End.
 */
using Flurry.Analytics;
using System;
using System.Collections.Generic;

namespace PrinoZa.Flurry
{
	public static class FlurryHelper
	{
		private const string FlurryApiKey = "YOUR_FLURRY_API_KEY";
		private static Dictionary<string, FlurryTimedEvent> timedEvents = new Dictionary<string, FlurryTimedEvent>();

		public static void Error(Exception ex)
		{
			// Descriptions are cut to their first 250 characters before logging, while the full
			// exception still goes along as the second argument.
			string description = ex.Dump();
			if (description.Length > 250)
			{
				description = description.Substring(0, 250);
			}

			FlurryAgent.LogError(description, ex);
		}

		public static void StartSession()
		{
			FlurryAgent.Init(Microsoft.Xna.Framework.Game.Activity, FlurryApiKey);
			FlurryAgent.StartSession(Microsoft.Xna.Framework.Game.Activity, FlurryApiKey);
			FlurryAgent.SetLogEnabled(false);
		}

		public static void EndSession()
		{
			FlurryAgent.EndSession(Microsoft.Xna.Framework.Game.Activity);
		}

		public static void SetUser(Guid id)
		{
			FlurryAgent.SetUserId(id.ToString());
		}

		/// <summary>
		/// Returns the registered event for a name, or creates and starts a new one. Start
		/// registers it, so later calls get that same instance until End removes it.
		/// </summary>
		public static FlurryTimedEvent GetTimedEvent(string name)
		{
			if (!timedEvents.ContainsKey(name))
			{
				FlurryTimedEvent timedEvent = new FlurryTimedEvent(name);
				timedEvent.Start();
				return timedEvent;
			}
			return timedEvents[name];
		}

		public static void AddTimedEvent(string name, FlurryTimedEvent flurryEvent)
		{
			if (!timedEvents.ContainsKey(name))
			{
				timedEvents.Add(name, flurryEvent);
			}
		}

		public static void RemoveTimedEvent(string name)
		{
			if (timedEvents.ContainsKey(name))
			{
				timedEvents.Remove(name);
			}
		}

		public static bool HasTimedEvent(string name)
		{
			return timedEvents.ContainsKey(name);
		}
	}
}
