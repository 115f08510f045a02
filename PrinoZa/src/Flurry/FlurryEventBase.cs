/*
 * Holds an analytics event's name and its parameter list. AddParameter appends without checking
 * names, so adding the same name twice keeps both entries.
 */
using System.Collections.Generic;
using Flurry.Analytics;

namespace PrinoZa.Flurry {
	public abstract class FlurryEventBase {
		protected List<Parameter> Parameters { get; private set; }
		public string Name { get; private set; }

		protected FlurryEventBase(string name) {
			Name = name;
			Parameters = new List<Parameter>();
		}

		public void AddParameter(string parameter, string value) {
			Parameters.Add(new Parameter(parameter, value));
		}
	}
}
