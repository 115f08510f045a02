/*
 * A pause that finishes once more than Duration has elapsed on a stopwatch started when the
 * section starts.
 */
using System;
using System.Diagnostics;

namespace PrinoZa.Tutorials.Section
{
	public class WaitSection : PauseSection
	{
		public TimeSpan Duration { get; private set; }

		private Stopwatch stopwach;

		public WaitSection (TimeSpan? time, TimeSpan duration) : base(time)
		{
			Duration = duration;
		}

		protected override void Started ()
		{
			this.stopwach = new Stopwatch (); 
			this.stopwach.Start ();
		}

		/// <summary>
		/// Requires Started to have run, since the stopwatch is created there.
		/// </summary>
		public override SectionState CheckState ()
		{
			if (this.stopwach.Elapsed > Duration) {
				this.stopwach.Stop ();
				return SectionState.Finished;
			}
            return SectionState.Running;
		}
	}
}
