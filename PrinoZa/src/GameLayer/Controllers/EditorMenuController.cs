/*
 * Handles the editor menu's choices for the sheet being edited: quit, save, resume and discard.
 * Quit and save both go through SaveSheet, which stamps the current user as author before storing
 * the game's SheetDescription. Quitting may then offer an upload. Quitting and a confirmed discard
 * both end in Quit, which closes the timed edit event, reports featured songs and hands control
 * back to the menu layer.
 */
#region

using PrinoZa.Entities;
using PrinoZa.GameLayer.Screens;
using PrinoZa.MenuLayer.Controllers;
using PrinoZa.MenuLayer.Screens;
using Game = PrinoZa.GameLayer.Game;

#endregion

namespace PrinoZa.GameLayer.Controllers
{
    #region

    using System.Globalization;
    using System.Threading.Tasks;

    using global::PrinoZa.Flurry;
    using global::PrinoZa.WebServices;

    #endregion

    public class EditorMenuController : InterfaceController<Game>
    {
        #region Constructors and Destructors

        public EditorMenuController(Game game)
            : base(game)
        {
        }

        #endregion

        #region Public Methods and Operators

        public async Task OnQuitSelected()
        {
            // A sheet with no notes is neither saved nor offered for upload, and the editor simply
            // quits.
            if (this.Game.SheetDescription.Sheet.Notes.Count > 0)
            {
                await this.SaveSheet();
                // The sheet has already been saved at this point. Upload is offered only for a
                // complete sheet, and only when no other message box is open, so dialogs never
                // stack.
                if (this.Game.SheetDescription.IsComplete && !this.Modal.MessageBoxController.Visible)
                {
                    var result =
                        await
                        this.Modal.MessageBoxController.ShowMessageBox(
                            "Upload sheet?", 
                            "Uploading the sheet will make it available for others to play with.\r\n"
                            + "If you want to edit this sheet in the future, we will create a new copy for you.", 
                            new[] { "Yes", "Not now" });
                    // A result of 0 is the first option, "Yes". "Not now" skips the upload, but
                    // the editor still quits.
                    if (result == 0)
                    {
                        await this.Menu.Repository.UploadSheet(this.Game.SheetDescription);
                    }
                }
            }

            this.Quit();
        }

        public async Task OnSaveSelected()
        {
            this.Modal.LoadingScreenController.Show("Saving sheet...");
            await this.SaveSheet();
            this.Modal.LoadingScreenController.ShowTimed("Sheet saved");
        }

        public void OnResumeSelected()
        {
            this.Game.EditorMenuScreen.NavigatePrevious();
        }

        public async Task OnDiscardSelected()
        {
            if (!this.Modal.MessageBoxController.Visible
                && (await
                    this.Modal.MessageBoxController.ShowMessageBox(
                        "Discard sheet?", 
                        "Would you like to quit the editor without saving your work?", 
                        new[] { "Yes", "No" })) == 0)
            {
                // Only a description the sheet repository already holds is reloaded through
                // LoadLocalSheet before quitting.
                if (this.Menu.Repository.SheetRepository.SheetDescriptions.Contains(this.Game.SheetDescription))
                {
                    this.Menu.Repository.SheetRepository.LoadLocalSheet(this.Game.SheetDescription);
                }

                this.Quit();
            }
        }

        private async Task SaveSheet()
        {
            // The author is overwritten with the current user's name on every save.
            this.Game.SheetDescription.AuthorName = this.Menu.User.Name;
            await this.Menu.Repository.SheetRepository.SaveSheet(this.Game.SheetDescription);
        }

        #endregion

        #region Methods

        private void Quit()
        {
            var endEvent = FlurryHelper.GetTimedEvent("Edit");
            // Note count is "0" when the description has no sheet. Otherwise the count is
            // formatted with the invariant culture, so it is sent as plain digits.
            endEvent.AddParameter(
                "Note count", 
                this.Game.SheetDescription.Sheet == null
                    ? "0"
                    : this.Game.Sheet.Notes.Count.ToString(CultureInfo.InvariantCulture));
            endEvent.End();

            var song = this.Game.SongDescription as FeaturedSong;
            if (song != null)
            {
                GoogleAnalytics.ReportEvent(
                    song, 
                    "End edit", 
                    "Note count", 
                    this.Game.SheetDescription.Sheet == null ? 0 : this.Game.Sheet.Notes.Count);
            }

            // Analytics are read before Release. Then the game layer is hidden and the menu layer
            // is shown.
            this.Game.Release();
            this.Game.Layer.Hide();
            Menu.Layer.Show();
        }

        #endregion
    }
}
