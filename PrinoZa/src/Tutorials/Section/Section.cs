/*
 * Base of every tutorial step: a controller calls OnStarted, polls CheckState, then calls
 * OnFinished, and the controller reference is only set between those two calls.
 */
using System;
using System.Collections.Generic;

using PrinoZa.GameLayer.Controllers;
using PrinoZa.Tutorials.Instruction;

namespace PrinoZa.Tutorials.Section
{
	public abstract class Section
	{
		public TimeSpan? StartTime { get; private set; }

        public List<InstructionElement> InstructionElements { get; private set; }

        public TutorialController TutorialController { get; private set; }

        protected Section(TimeSpan? startTime)
        {
            this.StartTime = startTime;
            InstructionElements = new List<InstructionElement>();
        }

        public void OnStarted(TutorialController tutorial)
        {
            TutorialController = tutorial;
            Started();
        }

        protected virtual void Started()
        {
        }

        public abstract SectionState CheckState();

        public void OnFinished()
        {
            Finished();
            // Cleared after Finished runs, so subclasses can still reach the game inside Finished.
            TutorialController = null;
        }

        protected virtual void Finished()
        {
        }
	}
}
