/*
 * Handles the results of a finished tutorial like the lost case, but reports the result as won and
 * records the progress as 100 percent, both in the timed analytics event and in the stored play.
 */
using PrinoZa.Flurry;
using System.Threading.Tasks;

namespace PrinoZa.GameLayer.Controllers
{
    public class TutorialWonController : GameOverController
    {
        public TutorialWonController(Game game)
            : base(game)
        {
        }

        public async override Task OnLeaderboardSelected()
        {
            
        }

        public override void OnShareSelected()
        {
            Share($"Just finished the tutorial of #PrinoZa");

            var shareEvent = new FlurryEvent("Share - Tutorial");
            shareEvent.Log();
        }

        protected override void BeforeResults()
        {
			var tutorialEvent = FlurryHelper.GetTimedEvent("Tutorial");
            tutorialEvent.AddParameter("Result", "Won");
            tutorialEvent.AddParameter("Progress", "100%");
            tutorialEvent.AddParameter("Accelerometer", (this.Game.Menu.SettingsMenuController.AccelerometerEnabled) ? "Yes" : "No");
            tutorialEvent.End();
        }

        protected override void AfterResults()
        {
            // The completed percentage is fixed at 100 instead of being read from the game.
            this.Game.Menu.Repository.CreatePlay(SheetDescription, Score, MaxCombo, HitRatePercent, 100, SheetDescription.Delay, Difficulty);
        }
    }
}
