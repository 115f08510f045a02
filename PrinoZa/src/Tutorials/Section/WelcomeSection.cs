/*
 * Finishes once the game reports a state change into Playing; the handler is attached when the
 * section starts and detached when it finishes.
 */
using System;

using PrinoZa.GameScreen;
using PrinoZa.Tutorials.Instruction;

namespace PrinoZa.Tutorials.Section
{
	public class WelcomeSection : Section
	{
        private bool finished;

		public WelcomeSection (TimeSpan time) : base(time)
		{
		}

		protected override void Started()
		{
            TutorialController.Game.GameStateChanged += Countdown_Finished;
		}

		private void Countdown_Finished(object sender, EventArgs e) {
            // The null check ignores events that arrive after OnFinished cleared the controller.
            if (TutorialController != null && TutorialController.Game.GameState == GameState.Playing)
            {
				finished = true;
			}
		}

		public override SectionState CheckState()
		{
			return finished ? SectionState.Finished : SectionState.Running;
		}

		protected override void Finished()
		{
            TutorialController.Game.GameStateChanged -= Countdown_Finished;
		}
	}
}
