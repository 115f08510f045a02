/*
 * Shared results flow for a finished game, which subclasses complete for each outcome. ShowResults
 * copies score, progress and sheet data from the game and marks the sheet as played. It then runs
 * BeforeResults, lets the screen show results, and chains AfterResults and a sheet save after it.
 * The copied values back the menu actions for going back, restarting, rating and sharing. Screen
 * must be set before ShowResults or Share is called.
 */
namespace PrinoZa.GameLayer.Controllers
{
    #region

    using System;
    using System.Threading.Tasks;

    using global::PrinoZa.Entities;
    using global::PrinoZa.GameLayer.Screens;
    using global::PrinoZa.GameScreen;
    using global::PrinoZa.MenuLayer.Controllers;

    using DalviLia.Framework.Forms;
    using DalviLia.Framework.Graphics;
    using DalviLia.Framework.Social;

    #endregion

    public abstract class GameOverController : InterfaceController<global::PrinoZa.GameLayer.Game>
    {
        #region Fields

        /// <summary>
        /// Backing field, so change notifications fire only when the value actually changes.
        /// </summary>
        private LeaderboardResult leaderboardResult;

        #endregion

        #region Constructors and Destructors

        protected GameOverController(Game game)
            : base(game)
        {
        }

        #endregion

        #region Properties

        public LeaderboardResult LeaderboardResult
        {
            get
            {
                return this.leaderboardResult;
            }

            protected set
            {
                // Setting the same result again raises no PropertyChanged.
                if (this.leaderboardResult != value)
                {
                    this.leaderboardResult = value;
                    this.OnPropertyChanged();
                }
            }
        }

        public LeaderboardEntry UserEntry { get; protected set; }

        public int HitRatePercent { get; private set; }

        public int CompletedPercent { get; private set; }

        public int MaxCombo { get; private set; }

        public int Score { get; private set; }

        public SheetDescription SheetDescription { get; private set; }

        public SongDescription SongDescription { get; private set; }

        public Difficulty Difficulty { get; private set; }

        public DifficultySettings DifficultySettings { get; private set; }

        public IGameOverScreen Screen { get; set; }

        public bool LeaderboardAvailable
        {
            get
            {
                // A leaderboard exists only for uploaded sheets that are not the tutorial.
                return !this.SheetDescription.IsTutorial && this.SheetDescription.Uploaded;
            }
        }

        #endregion

        #region Public Methods and Operators

        public void ShowResults()
        {
            // Rates are scaled to percent and truncated by the cast, so a hit rate of 0.987 gives
            // 98, not 99.
            this.HitRatePercent = (int)(this.Game.ScoreSystemController.HitRate * 100);
            this.CompletedPercent = (int)(this.Game.ScoreSystemController.Progress * 100);
            this.MaxCombo = this.Game.ScoreSystemController.MaxConsecutive;
            this.Score = this.Game.ScoreSystemController.Score;
            this.SheetDescription = this.Game.SheetDescription;
            this.SongDescription = this.Game.SongDescription;
            this.Difficulty = this.Game.Difficulty;
            this.DifficultySettings = this.Game.ScoreSystemController.DifficultySettings;

            // LastPlayed is stamped in UTC here and persisted by the save at the end of the
            // continuation chain.
            this.SheetDescription.LastPlayed = DateTime.UtcNow;
            this.OnPropertyChanged();

            // BeforeResults runs synchronously before the screen starts, so values it sets, such
            // as LeaderboardResult, are ready when the results appear.
            this.BeforeResults();

            // Once the screen's task completes, the continuations run in order: AfterResults
            // first, then the sheet save. ShowResults itself returns without waiting for either.
            this.Screen.ShowResults()
                .ContinueWith(result => this.AfterResults())
                .ContinueWith(result => this.Menu.Repository.SheetRepository.SaveSheet(this.SheetDescription));
        }

        public void OnBackSelected()
        {
            this.Game.Layer.Hide();
            var featuredSong = this.SongDescription as FeaturedSong;
            // Only a featured song with a non-empty ad URL pushes the interstitial screen, and it
            // goes onto the stack before the menu navigates back.
            if (featuredSong != null && !string.IsNullOrEmpty(featuredSong.AdUrl))
            {
                this.Game.Menu.InterstitialMenuController.FeaturedSong = featuredSong;
                this.Game.Menu.InterstitialMenuScreen.PushToStack();
                this.Game.Menu.InterstitialMenuScreen.BackstackAnimation.Reset();
            }

            Menu.DifficultyMenuScreen.NavigatePrevious();
            Menu.Layer.Show();
        }

        public void OnRestartSelected()
        {
            this.Game.Restart();
        }

        public async Task OnRateSelected()
        {
            // The tutorial check comes before the upload check, so the tutorial always gets its
            // own message. Each message is skipped if another box is already open.
            if (this.SheetDescription.IsTutorial)
            {
                if (!this.Modal.MessageBoxController.Visible)
                {
                    await this.Modal.MessageBoxController.ShowMessageBox(
                        "Can't rate sheet", 
                        "You can't rate the tutorial", 
                        new[] { "Okay" });
                }
            }
            else if (!this.SheetDescription.Uploaded)
            {
                if (!this.Modal.MessageBoxController.Visible)
                {
                    await this.Modal.MessageBoxController.ShowMessageBox(
                        "Can't rate sheet", 
                        "You can't rate a sheet that has not been uploaded yet", 
                        new[] { "Okay" });
                }
            }
            else
            {
                this.Game.RateMenuController.SheetDescription = this.SheetDescription;
                this.Game.RateMenuScreen.Navigate();
            }
        }

        public abstract void OnShareSelected();

        public abstract Task OnLeaderboardSelected();

        #endregion

        #region Methods

        protected abstract void BeforeResults();

        protected abstract void AfterResults();

        protected void Share(string message)
        {
            var share = new Share();
            share.Title = "PrinoZa";
            share.LinkUri = new Uri("http://game.example/get", UriKind.Absolute);
            share.Message = message;

            // The screenshot is taken between DisplayShareUI and HideShareUI, and the share is
            // shown only after the share UI is hidden again.
            this.Screen.DisplayShareUI();
            share.ImageStream = ScreenshotSaver.GetScreenshot(this.Game.Menu.ScreenManager);
            this.Screen.HideShareUI();

            share.Show();

            // After the share is shown, it is recorded against the sheet in the repository.
            this.Game.Menu.Repository.CreateShare(this.SheetDescription);
        }

        #endregion
    }
}
