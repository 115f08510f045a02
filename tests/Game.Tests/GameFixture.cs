using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Microsoft.Xna.Framework;
using PrinoZa.Server;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The whole game as the activity starts it (PrinoZa on the 800x480 screen), headless, with the
    /// stand-in server on a free port; frames are run by the tests at the real clock's pace.
    /// </summary>
    public sealed class GameFixture : IDisposable
    {
        public GameFixture()
        {
            Environment.SetEnvironmentVariable("SDL_VIDEODRIVER", "offscreen");
            Environment.SetEnvironmentVariable("ALSOFT_DRIVERS", "null");
            // Saved data goes to a fresh folder (the app's files folder is the home folder).
            Home = Path.Combine(Path.GetTempPath(), "prinoza-game-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Home);
            Environment.SetEnvironmentVariable("HOME", Home);

            Server = new StandInServer();
            Server.Start();
            Environment.SetEnvironmentVariable("PRINOZA_SERVER_URL", Server.BaseUrl);

            Activity = new PrinoZa.PrinoZaActivity();
            Microsoft.Xna.Framework.Game.Activity = Activity;
            PrinoZa = new PrinoZa.PrinoZa();
            RunUntil(() => PrinoZa.Menu.Layer.Visible || PrinoZa.Agreement.Layer.Visible, 30000);
        }

        public string Home { get; private set; }
        public StandInServer Server { get; private set; }
        public PrinoZa.PrinoZaActivity Activity { get; private set; }
        public PrinoZa.PrinoZa PrinoZa { get; private set; }

        public PrinoZa.GameLayer.Game Game
        {
            get { return PrinoZa.Game; }
        }

        /// <summary>Runs one frame, then sleeps what is left of 16 ms.</summary>
        public void Frame()
        {
            var watch = Stopwatch.StartNew();
            PrinoZa.RunOneFrame();
            var left = 16 - (int)watch.ElapsedMilliseconds;
            if (left > 0)
                Thread.Sleep(left);
        }

        public void RunFor(int milliseconds)
        {
            var watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < milliseconds)
                Frame();
        }

        public void RunUntil(Func<bool> condition, int timeoutMilliseconds)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.ElapsedMilliseconds < timeoutMilliseconds, "timed out");
                Frame();
            }
        }

        public void Dispose()
        {
            PrinoZa.Dispose();
            Server.Dispose();
        }
    }

    [CollectionDefinition("Game")]
    public class GameCollection : ICollectionFixture<GameFixture>
    {
    }
}
