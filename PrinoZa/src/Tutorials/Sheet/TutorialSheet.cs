/*
 * Base for tutorial sheets: each gets a fresh song with a new Guid and zero length, is flagged as
 * a tutorial and starts with a new Sheet.
 */
using System;
using System.Collections.Generic;

using PrinoZa.Entities;
using PrinoZa.Tutorials.Section;

namespace PrinoZa.Tutorials.Sheet
{
	public abstract class TutorialSheet : SheetDescription
	{
		public abstract List<Section.Section> GetSections (bool accelerometer);

		protected TutorialSheet () : base(new SongBase(Guid.NewGuid (), "PrinoZa", "Tutorial", "PrinoZa Tutorial", TimeSpan.Zero), TimeSpan.Zero, "PrinoZa Team")
		{
			IsTutorial = true;
			Sheet = new global::PrinoZa.Entities.Sheet ();
		}
	}
}
