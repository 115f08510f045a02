namespace PrinoZa.MenuLayer.Controllers
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using PrinoZa.Controls;
    using PrinoZa.Entities;
    using PrinoZa.Graphics;
    using PrinoZa.Repository;

    /// <summary>
    /// Lists the high scores for one difficulty of the sheet chosen on the parent leaderboard menu.
    /// </summary>
    public class LeaderboardController : MenuController
    {
        private List<LeaderboardEntry> leaderboardEntries;

        public LeaderboardMenuController LeaderboardMenuController { get; private set; }

        public Difficulty Difficulty { get; private set; }

        public List<LeaderboardEntry> LeaderboardEntries
        {
            get { return this.leaderboardEntries; }
            set
            {
                // Reference comparison, so assigning the same list raises no change notification.
                if (this.leaderboardEntries != value)
                {
                    this.leaderboardEntries = value;
                    this.OnPropertyChanged();
                }
            }
        }

        public LeaderboardController(LeaderboardMenuController controller, Difficulty difficulty)
            :base(controller.Menu)
        {
            this.LeaderboardMenuController = controller;
            this.Difficulty = difficulty;

            this.LeaderboardEntries = new List<LeaderboardEntry>();

            // Any change on the parent, such as picking another sheet, drops the shown entries and
            // forces a reload.
            this.LeaderboardMenuController.PropertyChanged += (sender, args) =>
                                                                  {
                                                                      this.Clear();
                                                                  };
        }

        private void Clear()
        {
            // Empties the current list in place rather than replacing it, so no PropertyChanged is
            // raised here.
            this.LeaderboardEntries.Clear();
            this.Invalidate();
        }

        protected override async Task<LoadState> Load(bool online)
        {
            // Without a chosen sheet there is nothing to query, so loading fails.
            if (this.LeaderboardMenuController.SheetDescription == null)
            {
                return LoadState.Failed;
            }

            var leaderboardEntries = await this.Menu.Repository.LeaderboardRepository.GetHighscores(this.LeaderboardMenuController.SheetDescription, this.Difficulty);
            // A null result is reported as not loaded, leaving the previous entries in place.
            if (leaderboardEntries == null)
            {
                return LoadState.NotLoaded;
            }
            this.LeaderboardEntries = leaderboardEntries;

            return LoadState.Loaded;
        }
    }
}
