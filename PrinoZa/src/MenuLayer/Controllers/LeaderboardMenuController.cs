/*
 * Holds the sheet whose leaderboards are shown and raises PropertyChanged only when a different
 * sheet instance is assigned. LeaderboardController instances watch this to reload. It has nothing
 * of its own to fetch.
 */
namespace PrinoZa.MenuLayer.Controllers
{
    using System.Threading.Tasks;
    using global::PrinoZa.Entities;

    public class LeaderboardMenuController : MenuController
    {
        private SheetDescription sheetDescription;

        public SheetDescription SheetDescription
        {
            get { return this.sheetDescription; }
            set
            {
                if ((object)this.sheetDescription != (object)value)
                {
                    this.sheetDescription = value;
                    this.OnPropertyChanged();
                }
            }
        }

        public LeaderboardMenuController(Menu menu)
            : base(menu)
        {
            this.Tooltip = "Try to beat these highscores!";
        }

        /// <summary>
        /// Always reports LoadFailed, whatever the online flag is.
        /// </summary>
        protected override async Task<LoadState> Load(bool online)
        {
            return LoadState.LoadFailed;
        }
    }
}
