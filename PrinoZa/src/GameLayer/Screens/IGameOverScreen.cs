/*
 * Defines a game-over screen that shows and hides sharing UI and displays results asynchronously,
 * so callers can await ShowResults.
 */
using System.Threading.Tasks;

namespace PrinoZa.GameLayer.Screens
{
    public interface IGameOverScreen
    {
        void DisplayShareUI();
        void HideShareUI();

        Task ShowResults();
    }
}
