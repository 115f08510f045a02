/*
 * An analytics event that is sent at most once per instance; later Log calls do nothing.
 */
using Flurry.Analytics;

namespace PrinoZa.Flurry {
	public class FlurryEvent : FlurryEventBase {
		private bool logged;

		public FlurryEvent(string name) : base(name) {}

		public void Log() {
			if (!logged) {
				FlurryAgent.LogEvent(Name, Parameters);
				logged = true;
			}
		}
	}
}
