/*
 * A section the user must pass: once playback passes the end time it finishes if enough notes were
 * hit, otherwise it resets the score and fails.
 */
using System;
using System.Linq;

using PrinoZa.Entities;
using PrinoZa.Tutorials.Instruction;

namespace PrinoZa.Tutorials.Section
{
	public class UserPlaySection : PlaySection
	{
		public int HitCountRequired { get; set; }

		public UserPlaySection (TimeSpan startTime, TimeSpan endTime, float hitRateRequired, global::PrinoZa.Entities.Sheet sheet) : base(startTime, endTime)
		{
			// Counts notes strictly between start and end, stopping at the first note not before
			// the end.
			int noteCount = sheet.Notes.Where (note => note.PlayPosition > this.StartTime).TakeWhile (note => note.PlayPosition < this.EndTime).Count ();
			// Truncates: 7 notes at rate 0.5 gives 3.5, so 3 hits are required.
			HitCountRequired = (int)(noteCount * hitRateRequired);
		}

        public override SectionState CheckState()
        {
            if (TutorialController.Game.PlayPosition <= this.EndTime) {
                return SectionState.Running;
            }
            
            if (TutorialController.Game.ScoreSystemController.HitCount >= HitCountRequired) {
                return SectionState.Finished;
            }

            TutorialController.Game.ScoreSystemController.Reset();
            return SectionState.Failed;
        }
	}
}
