/*
 * Holds the highscore entries for one difficulty of whichever sheet is selected on a parent
 * LeaderboardMenuController. It listens to the parent's PropertyChanged, and when the parent holds
 * a different sheet instance it records that sheet, empties the list and invalidates itself. Load
 * then asks the leaderboard repository for that sheet and difficulty and publishes the returned
 * list.
 */
namespace PrinoZa.MenuLayer.Controllers
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using global::PrinoZa.Entities;
    using global::PrinoZa.Repository;

    public class LeaderboardController : MenuController
    {
        private List<LeaderboardEntry> leaderboardEntries;
        /// <summary>
        /// Last sheet seen on the parent. It starts null, so the first non-null sheet counts as a
        /// change.
        /// </summary>
        private SheetDescription sheetDescription;

        public LeaderboardMenuController LeaderboardMenuController { get; private set; }

        public Difficulty Difficulty { get; private set; }

        public List<LeaderboardEntry> LeaderboardEntries
        {
            get { return this.leaderboardEntries; }
            set
            {
                // Reference comparison: assigning the same list raises no notification.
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

            // Starts non-null so Clear never runs on a null list, even if the parent changes
            // before the first load.
            this.LeaderboardEntries = new List<LeaderboardEntry>();

            // Picking another sheet on the parent drops the shown entries and forces a reload; the
            // parent's other changes (its load state, its tooltip) keep them.
            this.LeaderboardMenuController.PropertyChanged += (sender, args) =>
                                                                  {
                                                                      // The object casts force a reference comparison and
                                                                      // bypass any == operator that SheetDescription might
                                                                      // define.
                                                                      if ((object)this.sheetDescription != (object)this.LeaderboardMenuController.SheetDescription)
                                                                      {
                                                                          this.sheetDescription = this.LeaderboardMenuController.SheetDescription;
                                                                          this.Clear();
                                                                      }
                                                                  };
        }

        private void Clear()
        {
            // Empties the list in place, so the LeaderboardEntries setter raises no notification
            // and only Invalidate signals the change.
            this.LeaderboardEntries.Clear();
            this.Invalidate();
        }

        protected override async Task<LoadState> Load(bool online)
        {
            // With no sheet selected there is nothing to query, so the repository is not called.
            if (this.LeaderboardMenuController.SheetDescription == null)
            {
                return LoadState.LoadFailed;
            }

            // The online flag is ignored: the repository is always queried, and success is always
            // reported as LoadedOnline.
            var leaderboardEntries = await this.Menu.Repository.LeaderboardRepository.GetHighscores(this.LeaderboardMenuController.SheetDescription, this.Difficulty);
            // A null result is reported as NotLoaded rather than LoadFailed, and the current
            // entries stay in place.
            if (leaderboardEntries == null)
            {
                return LoadState.NotLoaded;
            }
            this.LeaderboardEntries = leaderboardEntries;

            return LoadState.LoadedOnline;
        }
    }
}
