/*
 * Turns each pause overlay choice into a call on the owning game, where quit stops play, restart
 * and resume hand off directly, and calibrate opens the calibrate screen for the sheet being
 * played, except for tutorials, which get a message box instead.
 */
using System.Threading.Tasks;
using PrinoZa.MenuLayer.Controllers;

namespace PrinoZa.GameLayer.Controllers
{
    /// <summary>
    /// Handles the pause overlay's actions.
    /// </summary>
    public class PauseMenuController : InterfaceController<Game>
    {
        public PauseMenuController(Game game) 
            : base(game)
        {
        }

        public void OnQuitSelected()
        {
            Game.Stop();
        }

        public async Task OnRestartSelected()
        {
            // Awaited, so the task returned to the caller completes only once the restart has
            // finished.
            await Game.Restart();
        }

        public async Task OnCalibrateSelected()
        {
            // Tutorial sheets cannot be calibrated; the message box is not stacked if one is
            // already open.
            if (Game.SheetDescription.IsTutorial)
            {
                if (!Modal.MessageBoxController.Visible)
                    await Modal.MessageBoxController.ShowMessageBox("Can't calibrate sheet",
                        "You can't calibrate the tutorial", new[] {"Okay"});
            }
            else
            {
                // The current sheet is passed to the calibrate controller before navigating to its
                // screen.
                Game.CalibrateMenuController.SheetDescription = Game.SheetDescription;
                Game.CalibrateMenuScreen.Navigate();
            }
        }

        public void OnResumeSelected()
        {
            Game.Resume();
        }
    }
}
