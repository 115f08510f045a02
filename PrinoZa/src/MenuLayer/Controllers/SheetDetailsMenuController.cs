/*
 * Runs the sheet details screen: it holds the selected sheet, works out which actions (edit,
 * upload, delete, leaderboard) are available for it, and carries out the chosen action through the
 * repository, message box and game calls. Setting SheetDescription raises PropertyChanged and
 * subscribes to the sheet's own change events, so changes inside the sheet are raised here too.
 * The controller's own handler recomputes SheetPrice on every such event. Commands check the
 * availability properties before acting, and several skip work while a message box is already
 * visible.
 */
using PrinoZa.Entities;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace PrinoZa.MenuLayer.Controllers
{
    public class SheetDetailsMenuController : MenuController
    {
        #region Constructor & Loader

        public SheetDetailsMenuController(Menu menu)
            : base(menu)
        {
            // The handler runs for every property change this controller raises, whatever the
            // property name, so the price is recomputed on any change.
            PropertyChanged += SheetDetailsMenuController_PropertyChanged;
        }

        /// <summary>
        /// A null sheet gives a price of 0. SheetPrice is a plain auto-property that raises
        /// nothing, so setting it here does not re-enter this handler.
        /// </summary>
        void SheetDetailsMenuController_PropertyChanged(object sender, EventArgs e)
        {
            if (SheetDescription == null)
            {
                SheetPrice = 0;
            }
            else
            {
                SheetPrice = Menu.Repository.Monetization.GetSheetPrice(SheetDescription);
            }
        }

        /// <summary>
        /// There is nothing to fetch, so this reports LoadedOnline whatever the online flag is.
        /// </summary>
        protected async override Task<LoadState> Load(bool online)
        {
            return LoadState.LoadedOnline;
        }

        #endregion

        #region Sheet Details

        private SheetDescription sheetDescription;
        public SheetDescription SheetDescription
        {
            get
            {
                return sheetDescription;
            }

            set
            {
                // Assigning the current value again does nothing, so the handler is not subscribed
                // twice to the same sheet.
                if (sheetDescription != value)
                {
                    // The old sheet is unsubscribed before it is replaced, so it no longer raises
                    // changes on this controller.
                    if (SheetDescription != null)
                    {
                        SheetDescription.PropertyChanged -= SheetDescriptionChanged;
                    }
                    sheetDescription = value;
                    // This is raised after the field changes, so listeners, including the price
                    // handler, read the new sheet.
                    OnPropertyChanged();
                    if (SheetDescription != null)
                    {
                        SheetDescription.PropertyChanged += SheetDescriptionChanged;
                    }
                }
            }
        }

        /// <summary>
        /// Any change inside the sheet is forwarded as a change of this controller. That reruns the
        /// price handler and lets bound views reread the derived flags.
        /// </summary>
        private void SheetDescriptionChanged(object sender, EventArgs e)
        {
            OnPropertyChanged();
        }

        #endregion

        #region Data Binding

        public bool Editable
        {
            get
            {
                if (SheetDescription == null)
                {
                    return false;
                }

                // Edit rights depend only on the author name being equal to the current user's
                // name.
                return SheetDescription.AuthorName == Menu.User.Name;
            }
        }

        public bool RatingAvailable
        {
            get
            {
                if (SheetDescription == null ||
                    !SheetDescription.Uploaded)
                {
                    return false;
                }
                return true;
            }
        }

        public bool LeaderboardAvailable
        {
            get
            {
                if (SheetDescription == null ||
                    !SheetDescription.Uploaded)
                {
                    return false;
                }
                return true;
            }
        }

        public bool Uploadable
        {
            get
            {
                // Upload is offered only for a local sheet that the current user wrote and that is
                // not yet uploaded.
                if (SheetDescription == null ||
                    SheetDescription.SheetType != SheetType.Local ||
                    SheetDescription.AuthorName != Menu.User.Name ||
                    SheetDescription.Uploaded)
                {
                    return false;
                }
                return true;
            }
        }

        public bool Deletable
        {
            get
            {
                // Any local sheet can be deleted, whoever its author is.
                if (SheetDescription == null ||
                   SheetDescription.SheetType != SheetType.Local)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// This is set only by the property-changed handler. It is 0 while no sheet is selected.
        /// </summary>
        public int SheetPrice { get; private set; }

        #endregion

        #region Commands

        public async Task OnPlaySelected()
        {
            await Menu.MusicPickerMenuController.PickSong(SheetDescription);
        }

        public async Task OnEditSelected()
        {
            // A sheet that is not editable is ignored without any message.
            if (Editable)
            {
                if (SheetDescription.Uploaded)
                {
                    // If a dialog is already open, the command returns instead of opening a second
                    // one.
                    if (Modal.MessageBoxController.Visible)
                    {
                        return;
                    }

                    var dialogResult = await Modal.MessageBoxController.ShowMessageBox("Edit sheet", "Would you like to edit this sheet? This will create a new sheet.", "Yes", "No");

                    // Any other result cancels the edit.
                    if (dialogResult == 0)
                    {
                        // The notes may not be on the device yet. They are fetched first, and the
                        // edit is abandoned if the fetch fails.
                        if (SheetDescription.Sheet == null)
                        {
                            var success = await Menu.Repository.GetRemoteSheet(SheetDescription, false, false);

                            if (!success)
                            {
                                return;
                            }
                        }

                        // The copy is a new sheet of the same song and delay, with its own id and
                        // not uploaded; the round trip through Save and Load gives it its own notes,
                        // so the published sheet stays as it is. The details then show the copy.
                        var copy = new SheetDescription(SheetDescription.SongBase, SheetDescription.Delay, SheetDescription.AuthorName);
                        copy.Sheet = Sheet.Load(SheetDescription.Sheet.Save(), false);
                        // Assigning through the property moves the change subscription to the copy
                        // and recomputes the price.
                        SheetDescription = copy;

                        // The copy is saved locally before editing starts.
                        await Menu.Repository.SheetRepository.SaveSheet(SheetDescription);

                        await StartEdit();
                    }
                }
                else
                {
                    await StartEdit();
                }
            }
        }

        /// <summary>
        /// Editing proceeds only if each step succeeds in turn: the song is found, the featured
        /// song is downloaded, and the sheet is loaded. Only a missing song produces a message; the
        /// other failures end without one.
        /// </summary>
        private async Task StartEdit()
        {
            var songDescription = await Menu.MusicPickerMenuController.GetSong(SheetDescription);

            if (songDescription != null)
            {
                var exists = await Game.AssertFeaturedSongDownloaded(songDescription);

                if (exists)
                {
                    var openSheet = await Menu.Repository.SheetRepository.AssertSheetLoaded(sheetDescription);

                    if (openSheet)
                    {
                        // Editing always opens at Difficulty.Expert.
                        await Game.Play(SheetDescription, songDescription, GameScreen.GameMode.Editing, Difficulty.Expert);
                    }
                }
            }
            else
            {
                if (!Modal.MessageBoxController.Visible)
                {
                    // This call is not awaited, so the method returns without waiting for the box
                    // to close.
                    Modal.MessageBoxController.ShowMessageBox("Missing song", "This sheet cannot be edited because the song it was created for is no longer found on your device", "Okay");
                }
            }
        }

        public void OnRatingSelected()
        {
        }

        public void OnLeaderboardSelected()
        {
            if (!LeaderboardAvailable)
            {
                return;
            }
            // The sheet is handed to the leaderboard controller before navigating, so the screen
            // opens on this sheet.
            Menu.LeaderboardMenuController.SheetDescription = SheetDescription;

            Menu.LeaderboardMenuScreen.Navigate();
        }

        public async Task OnUploadSelected()
        {
            if (Uploadable && !Modal.MessageBoxController.Visible)
            {
                Modal.LoadingScreenController.Hide();

                // For an incomplete sheet, the user is offered further editing instead of an
                // upload, and no upload happens on this path.
                if (!SheetDescription.IsComplete)
                {
                    var response = await Modal.MessageBoxController.ShowMessageBox("Upload sheet", "This sheet looks incomplete. Would you like to continue editing it?", "Yes", "Not now");

                    if (response == 0)
                    {
                        // Uploadable requires the sheet not to be uploaded yet, so this call goes
                        // straight to StartEdit without creating a copy.
                        await OnEditSelected();
                    }
                }
                else
                {
                    var response = await Modal.MessageBoxController.ShowMessageBox("Upload sheet?", "Uploading the sheet will make it available for others to play with. If you want to edit this sheet in the future, we will create a new copy for you.", "Yes", "No");

                    if (response == 0)
                    {
                        await Menu.Repository.UploadSheet(SheetDescription);
                    }
                }
            }
        }

        public async Task OnDeleteSelected()
        {
            if (Deletable && !Modal.MessageBoxController.Visible)
            {
                var result = await Modal.MessageBoxController.ShowMessageBox("Delete sheet", "Would you like to delete this sheet from your device?", "Yes", "No");

                if (result == 0)
                {
                    // The sheet repository is made loaded before the local sheet is removed.
                    await Menu.Repository.SheetRepository.AssertLoaded();

                    await Menu.Repository.SheetRepository.RemoveLocalSheet(SheetDescription);

                    // Clearing the selection unsubscribes from the removed sheet and resets the
                    // price to 0 through the handler.
                    SheetDescription = null;

                    Menu.SheetDetailsMenuScreen.NavigatePrevious();
                }
            }
        }

        #endregion
    }
}
