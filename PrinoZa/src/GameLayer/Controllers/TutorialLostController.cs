/*
 * Handles the results of a lost tutorial run. Choosing the leaderboard does nothing, sharing posts
 * a fixed message and logs an analytics event, BeforeResults closes the timed tutorial analytics
 * event with the result, reached progress and accelerometer setting, and AfterResults stores the
 * play with the completed percentage.
 */
using PrinoZa.Flurry;
using System;
using System.Threading.Tasks;

namespace PrinoZa.GameLayer.Controllers
{
    public class TutorialLostController : GameOverController
    {
        public TutorialLostController(Game game)
            : base(game)
        {
        }

        public async override Task OnLeaderboardSelected()
        {
            
        }
        public override void OnShareSelected()
        {
            Share($"I'm playing the tutorial of #PrinoZa");

            var shareEvent = new FlurryEvent("Share - Tutorial");
            shareEvent.Log();
        }

        protected override void BeforeResults()
        {
			var tutorialEvent = FlurryHelper.GetTimedEvent("Tutorial");
            tutorialEvent.AddParameter("Result", "Lost");
            // Progress is the completed share of the tutorial, written as a percentage.
            tutorialEvent.AddParameter("Progress", $"{this.CompletedPercent}%");
            tutorialEvent.AddParameter("Accelerometer", (this.Game.Menu.SettingsMenuController.AccelerometerEnabled) ? "Yes" : "No");
            tutorialEvent.End();
        }

        protected override void AfterResults()
        {
            this.Game.Menu.Repository.CreatePlay(SheetDescription, Score, MaxCombo, HitRatePercent, CompletedPercent, SheetDescription.Delay, Difficulty);
        }
    }
}
