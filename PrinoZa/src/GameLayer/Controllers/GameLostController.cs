/*
 * Supplies the game-over behaviour for a lost run on top of GameOverController's shared results
 * flow. Before the results screen it sets the leaderboard state and ends the timed play event as
 * lost. After the screen it reports analytics and, for uploaded sheets, records the play in the
 * repository. Sharing posts a progress message and logs matching events.
 */
#region

using PrinoZa.GameLayer.Screens;

#endregion

namespace PrinoZa.GameLayer.Controllers
{
    #region

    using System;
    using System.Globalization;
    using System.Threading.Tasks;

    using Microsoft.Xna.Framework;

    using global::PrinoZa.Entities;
    using global::PrinoZa.Flurry;
    using global::PrinoZa.WebServices;

    using DalviLia.Framework.Forms;
    using DalviLia.Framework.Graphics;
    using DalviLia.Framework.Social;

    #endregion

    public class GameLostController : GameOverController
    {
        #region Constructors and Destructors

        public GameLostController(global::PrinoZa.GameLayer.Game game)
            : base(game)
        {
        }

        public override async Task OnLeaderboardSelected()
        {
            // Tutorial sheets and sheets that are not uploaded have no leaderboard, so the
            // selection is ignored.
            if (!this.LeaderboardAvailable)
            {
                return;
            }

            this.Game.Menu.LeaderboardMenuController.SheetDescription = this.SheetDescription;
            this.Game.LeaderboardScreen.Navigate();
        }

        public override void OnShareSelected()
        {
            this.Share(
                string.Format(
                    "I just made it to {0}% playing {1} by {2} on {3} in #PrinoZa", 
                    this.CompletedPercent, 
                    this.SongDescription.Title, 
                    this.SongDescription.Artist, 
                    this.Difficulty.GetName()));

            var shareEvent = new FlurryEvent("Share - Lost");
            shareEvent.AddParameter("Progress", this.CompletedPercent.ToString(CultureInfo.InvariantCulture) + "%");
            shareEvent.AddParameter("Difficulty", this.Difficulty.GetName());
            shareEvent.AddParameter("Song", this.SongDescription.Artist + "- " + this.SongDescription.Title);
            shareEvent.Log();

            var song = this.SongDescription as FeaturedSong;
            if (song != null)
            {
                GoogleAnalytics.ReportEvent(song, "Share lost", "Progress", this.CompletedPercent);
            }
        }

        protected override void BeforeResults()
        {
            // A lost run shows the previous highscore, or NotAvailable when the sheet has no
            // leaderboard.
            this.LeaderboardResult = this.LeaderboardAvailable
                                         ? LeaderboardResult.PreviousHighscore
                                         : LeaderboardResult.NotAvailable;

            var playEvent = FlurryHelper.GetTimedEvent("Play");
            playEvent.AddParameter("Result", "Lost");
            // Progress is the whole percent truncated by ShowResults, so progress 0.456 is sent as
            // "45%".
            playEvent.AddParameter("Progress", this.CompletedPercent + "%");
            playEvent.End();
        }

        protected override void AfterResults()
        {
            var song = this.SongDescription as FeaturedSong;
            if (song != null)
            {
                GoogleAnalytics.ReportEvent(song, "End play", "Progress", this.CompletedPercent);
            }

            // Plays are recorded only for uploaded sheets. The record holds the score, combo, hit
            // rate, progress, delay and difficulty captured in ShowResults.
            if (this.SheetDescription.Uploaded)
            {
                this.Game.Menu.Repository.CreatePlay(
                    this.SheetDescription, 
                    this.Score, 
                    this.MaxCombo, 
                    this.HitRatePercent, 
                    this.CompletedPercent, 
                    this.SheetDescription.Delay, 
                    this.Difficulty);
            }
        }

        #endregion
    }
}
