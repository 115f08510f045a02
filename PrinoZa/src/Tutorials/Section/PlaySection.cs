/*
 * Play sections run while the game's play position is at or before their end time; the auto-play
 * variant resets the score system when it starts and when it finishes.
 */
using System;

using PrinoZa.Entities;
using PrinoZa.Tutorials.Instruction;

namespace PrinoZa.Tutorials.Section
{
	public abstract class PlaySection : Section
	{
        public TimeSpan EndTime { get; private set; }

        protected PlaySection(TimeSpan startTime, TimeSpan endTime)
            : base(startTime)
        {
            EndTime = endTime;
        }

        public override SectionState CheckState()
        {
            // At exactly EndTime the section still counts as running; it finishes only once
            // playback has passed it.
            return TutorialController.Game.PlayPosition <= this.EndTime ? SectionState.Running : SectionState.Finished;
        }
	}

    public class AutoPlaySection : PlaySection
    {
        public AutoPlaySection(TimeSpan startTime, TimeSpan endTime)
            : base(startTime, endTime)
        {
        }

        protected override void Started()
        {
            TutorialController.Game.ScoreSystemController.Reset();
        }

        protected override void Finished()
        {
            TutorialController.Game.ScoreSystemController.Reset();
        }
    }    
}
