/*
 * A pause with no start time that ends once the score system reports star score as active.
 */
using Microsoft.Xna.Framework;

using PrinoZa.Tutorials.Instruction;

namespace PrinoZa.Tutorials.Section
{
	public class StarScoreSection : PauseSection
	{
        public StarScoreSection()
            : base(null)
        {
        }

        public override SectionState CheckState()
        {
            return TutorialController.Game.ScoreSystemController.StarScoreActive ? SectionState.Finished : SectionState.Running;
        }
    }
}
