/*
 * Handles the end of a won game: it rates the score in stars, closes the timed play analytics
 * event, shows a prompt toast, submits the score to the online leaderboard and records the play.
 * BeforeResults computes the stars and sets an initial LeaderboardResult, which the submission
 * started in AfterResults then overwrites. LeaderboardResult moves to Connecting and then to the
 * repository's answer. The leaderboard button reads it to decide between resubmitting and opening
 * the leaderboard screen.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using PrinoZa.Entities;
using PrinoZa.Flurry;
using PrinoZa.MenuLayer.Controllers;
using PrinoZa.WebServices;
using DalviLia.Framework.Forms;
using DalviLia.Framework.Graphics;
using DalviLia.Framework.Web;

namespace PrinoZa.GameLayer.Controllers
{
    public class GameWonController : GameOverController
    {
        public int StarCount { get; private set; }

        /// <summary>
        /// Scores from trial sheets or from tutorial auto-play never go to the leaderboard, even
        /// when it is available.
        /// </summary>
        public bool LeaderboardSubmittable
        {
            get { return LeaderboardAvailable && !SheetDescription.Sheet.IsTrial && !Game.TutorialController.AutoPlay; }
        }

        public GameWonController(Game game) : base(game)
        {
        }

        public override async Task OnLeaderboardSelected()
        {
            if (LeaderboardAvailable)
            {
                // A score whose submission failed is resubmitted on tap; any other state opens
                // the leaderboard screen for this sheet.
                if (LeaderboardResult == LeaderboardResult.ConnectionFailed && LeaderboardSubmittable)
                    await SubmitScore();
                else
                {
                    Game.Menu.LeaderboardMenuController.SheetDescription = SheetDescription;
                    Game.LeaderboardScreen.Navigate();
                }
            }
        }

        /// <summary>
        /// Maps each of the five difficulties to its leaderboard controller on the menu; any other
        /// value throws ArgumentOutOfRangeException.
        /// </summary>
        private LeaderboardController GetControllerForDifficulty(Difficulty difficulty)
        {
            switch (difficulty)
            {
                case Difficulty.Beginner:
                    return Game.Menu.LeaderboardBeginnerController;
                case Difficulty.Easy:
                    return Game.Menu.LeaderboardEasyController;
                case Difficulty.Medium:
                    return Game.Menu.LeaderboardMediumController;
                case Difficulty.Hard:
                    return Game.Menu.LeaderboardHardController;
                case Difficulty.Expert:
                    return Game.Menu.LeaderboardExpertController;
                default:
                    throw new ArgumentOutOfRangeException("difficulty");
            }
        }

        /// <summary>
        /// Every path sets LeaderboardResult. Without a leaderboard the result is NotAvailable;
        /// when the score may not be submitted it is PreviousHighscore, which makes a later tap
        /// open the leaderboard instead of retrying.
        /// </summary>
        private async Task SubmitScore()
        {
            if (!LeaderboardAvailable)
            {
                LeaderboardResult = LeaderboardResult.NotAvailable;
                return;
            }
            if (!LeaderboardSubmittable)
            {
                LeaderboardResult = LeaderboardResult.PreviousHighscore;
                return;
            }
            // Connecting stays visible for as long as the repository call is awaited.
            LeaderboardResult = LeaderboardResult.Connecting;
            LeaderboardResult result =
                await
                    Game.Menu.Repository.LeaderboardRepository.AddHighscore(SheetDescription, Difficulty,
                                                                               Score);
            switch (result)
            {
                // Only these two results reload the leaderboard; any other answer, such as
                // ConnectionFailed, is just stored below, so a later tap can retry.
                case LeaderboardResult.NewHighscore:
                case LeaderboardResult.PreviousHighscore:
                    // Assigning null first means the next assignment always differs from the
                    // current value, even when this sheet was already selected.
                    Game.Menu.LeaderboardMenuController.SheetDescription = null;
                    Game.Menu.LeaderboardMenuController.SheetDescription = SheetDescription;
                    var controllerForDifficulty = GetControllerForDifficulty(Difficulty);
                    await controllerForDifficulty.AssertLoaded(false);
                    // Stays null if the user's name is not among the freshly loaded entries.
                    UserEntry =
                        controllerForDifficulty.LeaderboardEntries.FirstOrDefault(
                            entry => entry.UserName == Game.Menu.User.Name);
                    break;
            }
            // Assigned last, so observers see the final result only after UserEntry has been
            // looked up.
            LeaderboardResult = result;
        }

        public override void OnShareSelected()
        {
            // The score in the share text is formatted with the current culture, while the
            // analytics parameter below uses the invariant culture.
            Share(string.Format("Just scored {0} points playing {1} by {2} on {3} in #PrinoZa", Score, SongDescription.Title,
                                   SongDescription.Artist, Difficulty.GetName()));

            var flurryEvent = new FlurryEvent("Share - Won");
            flurryEvent.AddParameter("Score", Score.ToString(CultureInfo.InvariantCulture));
            flurryEvent.AddParameter("Difficulty", Difficulty.GetName());
            flurryEvent.AddParameter("Artist", SongDescription.Artist);
            flurryEvent.AddParameter("Title", SongDescription.Title);
            flurryEvent.Log();

            // Only featured songs are reported to Google Analytics.
            var featuredSong = SongDescription as FeaturedSong;
            if (featuredSong != null) GoogleAnalytics.ReportEvent(featuredSong, "Share won", "Difficulty: " + Difficulty.GetName(), 0);
        }

        protected override void BeforeResults()
        {
            // The value here is the note count times 100, and the thresholds scale it by the
            // maximum multiplier. With 200 notes and a MaxMultiplier of 4, the base is 20000. A
            // score above 70000 gives 5 stars, above 50000 gives 4 and above 30000 gives 3.
            // Anything else, including a score exactly on a threshold, falls to the next lower
            // tier, with 2 stars as the minimum.
            int numberOfNotes = SheetDescription.Sheet.Notes.Count*100;
            if (Score > numberOfNotes*(DifficultySettings.MaxMultiplier*0.875f))
                StarCount = 5;
            else if (Score > numberOfNotes*(DifficultySettings.MaxMultiplier*0.625f))
                StarCount = 4;
            else if (Score > numberOfNotes*(DifficultySettings.MaxMultiplier*0.375f))
                StarCount = 3;
            else
                StarCount = 2;

            // PlayCount rises on every won game, including tutorials and trial sheets.
            SheetDescription.PlayCount++;
            // Clears the entry left from a previous game, so no old leaderboard row is shown
            // before the new lookup.
            UserEntry = null;
            // Starts as PreviousHighscore rather than ConnectionFailed, so the leaderboard button
            // navigates until a submission result arrives.
            LeaderboardResult = LeaderboardAvailable ? LeaderboardResult.PreviousHighscore : LeaderboardResult.NotAvailable;

            // Ends the timed Play event started elsewhere, adding the outcome and the game's
            // statistics.
            var flurryEvent = FlurryHelper.GetTimedEvent("Play");
            flurryEvent.AddParameter("Result", "Won");
            flurryEvent.AddParameter("Score", Score.ToString(CultureInfo.InvariantCulture));
            flurryEvent.AddParameter("Hit rate", HitRatePercent + "%");
            flurryEvent.AddParameter("Combo", MaxCombo.ToString(CultureInfo.InvariantCulture));
            flurryEvent.AddParameter("Accelerometer", Game.Menu.SettingsMenuController.AccelerometerEnabled ? "Yes" : "No");
            flurryEvent.End();
        }

        protected override void AfterResults()
        {
            // Toasts are offered only outside tutorials and for four or five stars. The rating
            // request takes precedence. The referral invite appears only once the game is rated,
            // no referral code is stored and the inviter bonus is positive.
            if (!SheetDescription.IsTutorial && StarCount > 3)
            {
                if (!Game.Menu.User.GameRated)
                {
                    Game.Menu.ScreenManager.Toast.Add(new Sprite(PrinoZaGame.Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Toast/Rate")),
                                            Game.Menu.ScreenManager.Toast.Font,
                                            "Please rate the game by tapping here",
                                            Toast.DefaultColor,
                                            Game.Menu.ScreenManager.Toast.Sound,
                                            (sender2, e2) =>
                                            {
                                                // Marked as rated on tap, before the store review
                                                // opens, so the rating toast is not offered again.
                                                Game.Menu.User.GameRated = true;
                                                Marketplace.Review();
                                            });
                }
                else if (string.IsNullOrEmpty(Game.Menu.Repository.Monetization.ReferralCode) && Game.Menu.Repository.Monetization.Settings.ReferralInviterBonus > 0)
                {
                    Game.Menu.ScreenManager.Toast.Add(new Sprite(PrinoZaGame.Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Toast/Invite")),
                                            Game.Menu.ScreenManager.Toast.Font,
                                            "Invite your friends and get rewards",
                                            Toast.DefaultColor,
                                            Game.Menu.ScreenManager.Toast.Sound,
                                            (sender2, e2) =>
                                            {
                                                Game.Menu.CoinMenuController.OnShareReferralSelected();
                                            });
                }
            }

            SubmitScore();

            var featuredSong = SongDescription as FeaturedSong;
            if(featuredSong != null) GoogleAnalytics.ReportEvent(featuredSong, "End play", "Progress", 100);

            // Only uploaded sheets record the play in the repository.
            if(SheetDescription.Uploaded)
                Game.Menu.Repository.CreatePlay(SheetDescription, Score, MaxCombo, HitRatePercent, 100, SheetDescription.Delay, Difficulty);
        }
    }
}
