/*
 * Holds the star rating a player picks for a sheet and sends it to the repository. Changing the
 * sheet raises SheetDescriptionChanged, whose handler here resets the rating to zero. Submission
 * therefore stays disabled until a new rating from 1 to 5 is chosen.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using PrinoZa.Entities;
using PrinoZa.Flurry;
using PrinoZa.MenuLayer.Controllers;

namespace PrinoZa.GameLayer.Controllers
{
    public class RateMenuController : InterfaceController<Game>
    {
        private SheetDescription sheetDescription;
        public SheetDescription SheetDescription { 
            get
            {
                return sheetDescription;
            }
            set
            {
                if (sheetDescription != value)
                {
                    sheetDescription = value;
                    OnPropertyChanged();
                    // Raised after the property change notification, and only when a different
                    // sheet is assigned.
                    if (SheetDescriptionChanged != null) SheetDescriptionChanged(this, EventArgs.Empty);
                }
            } 
        }

        private int selectedRating;
        public int SelectedRating {
            get
            {
                return selectedRating;
            }
            set
            {
                if (selectedRating != value)
                {
                    selectedRating = value;
                    OnPropertyChanged();
                }
            }
        }

        public bool SubmitSelectable
        {
            get { return SheetDescription != null && SelectedRating >= 1 && SelectedRating <= 5; }
        }

        public event EventHandler SheetDescriptionChanged;

        public RateMenuController(Game game) : base(game)
        {
            SheetDescriptionChanged += (sender, args) =>
            {
                SelectedRating = 0;
            };
        }

        public async Task<bool> OnSubmitSelected()
        {
            // Returns false without contacting the repository when no sheet or no valid rating is
            // set.
            if (!SubmitSelectable) return false;

            bool result = await Game.Menu.Repository.RateSheet(SheetDescription, SelectedRating);

            // The Rate event is logged after the repository call, whatever its result.
            var flurryEvent = new FlurryEvent("Rate");
            flurryEvent.AddParameter("Stars", SelectedRating.ToString(CultureInfo.InvariantCulture));
            flurryEvent.AddParameter("Sheet", SheetDescription.Id.ToString());
            flurryEvent.Log();

            return result;
        }
    }
}
