using System;
using System.IO;
using System.Linq;
using DalviLia.Framework.Threading;
using Flurry.Analytics;
using PrinoZa.Host;
using StandInServer = PrinoZa.Server.StandInServer;
using Xunit;

namespace Start.Tests
{
    public sealed class StartTests : IDisposable
    {
        private readonly string dataDir;
        private readonly StandInServer server;

        public StartTests()
        {
            dataDir = RunningProgram.PrepareMachine();
            server = Program.StartServer();
        }

        public void Dispose()
        {
            if (server != null)
                server.Dispose();
            Directory.Delete(dataDir, true);
        }

        /// <remarks>
        /// Both starts run in this one process, as when Android creates the activity again in a
        /// process it kept. State that is static per process survives into the second game (e.g.
        /// DalviLia.Framework's Layer's static RasterizerState stays bound to the first game's graphics device, so
        /// the second game's draws fail and report errors); this test reads only the second
        /// game's state, not its drawing.
        /// </remarks>
        [Fact]
        public void FirstStartAsksForTheAgreementAndALaterStartGoesToTheMainMenu()
        {
            using (var program = new RunningProgram())
            {
                program.WaitFor(g => g.Agreement.Layer.Visible || g.Menu.Layer.Visible, "the end of loading");
                Assert.True(program.InFrame(g => g.Background.Layer.Visible && g.Agreement.Layer.Visible && !g.Menu.Layer.Visible && g.Modal.Layer.Visible));
                Assert.True(FlurryAgent.SessionActive);

                // What the "I agree" button's tap calls.
                program.InFrame(g => g.Agreement.AgreementController.OnAgreeSelected());
                program.WaitFor(g => g.Menu.Layer.Visible && g.Menu.MenuLayer.Current == g.Menu.MainMenuScreen, "the main menu");
                Assert.False(program.InFrame(g => g.Agreement.Layer.Visible));
                program.WaitFor(g => g.Menu.User.Created && File.Exists(Path.Combine(dataDir, "Local", "user.sad")), "the saved user");

                // The main menu offers the tutorial: "No" (saved when the game is deactivated).
                program.WaitFor(g => g.Modal.MessageBoxController.Visible, "the tutorial offer");
                Assert.Equal("Tutorial", program.InFrame(g => g.Modal.MessageBoxController.Title));
                program.InFrame(g => { g.Modal.MessageBoxController.OnPress(1); return true; });

                // An exception in a frame opens the game's error report dialog.
                program.Game.ScreenManager.Dispatcher.BeginInvoke(DispatcherType.Update, () => { throw new InvalidOperationException("thrown in a frame"); });
                program.WaitFor(g => g.Modal.MessageBoxController.Visible, "the error report dialog");
                Assert.StartsWith("Ooops", program.InFrame(g => g.Modal.MessageBoxController.Title));
                Assert.Contains(FlurryAgent.Errors, e => e.Contains("thrown in a frame"));
            }
            Assert.False(FlurryAgent.SessionActive);

            using (var program = new RunningProgram())
            {
                program.WaitFor(g => g.Agreement.Layer.Visible || g.Menu.Layer.Visible, "the end of loading");
                Assert.False(program.InFrame(g => g.Agreement.Layer.Visible));
                program.WaitFor(g => g.Menu.MenuLayer.Current == g.Menu.MainMenuScreen, "the main menu");
                Assert.True(program.InFrame(g => g.Menu.User.PlayTutorialCompleted));
            }
        }
    }
}
