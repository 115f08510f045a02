/*
 * Base for sections whose start time may be null, unlike play sections.
 */
using System;

namespace PrinoZa.Tutorials.Section
{
	public abstract class PauseSection : Section
	{
        protected PauseSection(TimeSpan? time)
            : base(time)
        {
        }
	}
}
