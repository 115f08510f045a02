using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using DalviLia.Framework.Input;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using PrinoZa.Entities;
using PrinoZa.GameScreen;
using PrinoZa.Server;
using Xunit;

namespace Game.Tests
{
    /// <summary>The game's activity, recording the other apps' activities the game starts.</summary>
    public class RecordingActivity : PrinoZa.PrinoZaActivity
    {
        public List<Intent> Started { get; } = new List<Intent>();

        public override void StartActivityForResult(Intent intent, int requestCode)
        {
            Started.Add(intent);
            base.StartActivityForResult(intent, requestCode);
        }
    }

    /// <summary>
    /// The whole game as the activity starts it (PrinoZa on the 800x480 screen), headless, with the
    /// stand-in server on a free port. The tests run its frames at the real clock's pace (the
    /// song player advances by the clock) and touch the screen through its input manager.
    /// </summary>
    public sealed class GameFixture : IDisposable
    {
        private static readonly MethodInfo OnTouchEvent = typeof(InputManager).GetMethod("OnTouchEvent", BindingFlags.NonPublic | BindingFlags.Instance);

        private readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        private readonly Thread thread;

        /// <summary>
        /// The game lives on one thread of its own (MonoGame's and OpenGL's UI thread), where
        /// Do runs the tests' steps.
        /// </summary>
        public GameFixture()
        {
            thread = new Thread(() =>
            {
                foreach (var action in work.GetConsumingEnumerable())
                    action();
            });
            thread.IsBackground = true;
            thread.Start();
            Do(Start);
        }

        /// <summary>Runs the action on the game's thread and waits for it.</summary>
        public void Do(Action action)
        {
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                work.Add(() =>
                {
                    try
                    {
                        action();
                    }
                    catch (Exception ex)
                    {
                        error = ex;
                    }
                    finally
                    {
                        done.Set();
                    }
                });
                done.Wait();
            }
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        private void Start()
        {
            // Set in the process's own environment too, where SDL and OpenAL read them.
            SetEnvironment("SDL_VIDEODRIVER", "offscreen");
            SetEnvironment("ALSOFT_DRIVERS", "null");
            // Saved data goes to a fresh folder: the app's files folder is the documents folder
            // (HOME/Documents).
            Home = Path.Combine(Path.GetTempPath(), "prinoza-game-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(Home, "Documents"));
            SetEnvironment("HOME", Home);

            Server = new StandInServer();
            Server.Start();
            Environment.SetEnvironmentVariable("PRINOZA_SERVER_URL", Server.BaseUrl);

            Activity = new RecordingActivity();
            Microsoft.Xna.Framework.Game.Activity = Activity;
            PrinoZa = new PrinoZa.PrinoZa();
            RunUntil(() => PrinoZa.Menu.Layer.Visible || PrinoZa.Agreement.Layer.Visible, 30000);
            BackToMenu();
        }

        [DllImport("libc", EntryPoint = "setenv")]
        private static extern int NativeSetEnv(string name, string value, int overwrite);

        private static void SetEnvironment(string name, string value)
        {
            Environment.SetEnvironmentVariable(name, value);
            NativeSetEnv(name, value, 1);
        }

        public string Home { get; private set; }
        public StandInServer Server { get; private set; }
        public RecordingActivity Activity { get; private set; }
        public PrinoZa.PrinoZa PrinoZa { get; private set; }

        /// <summary>Set while a test expects the error report dialog.</summary>
        public bool ErrorExpected { get; set; }

        public PrinoZa.GameLayer.Game Game
        {
            get { return PrinoZa.Game; }
        }

        public TimeSpan Now
        {
            get { return Game.EmitterScreen.CurrentTime; }
        }

        /// <summary>Runs one frame, then sleeps what is left of 16 ms; a reported error fails the test.</summary>
        public void Frame()
        {
            var watch = Stopwatch.StartNew();
            PrinoZa.RunOneFrame();
            var box = PrinoZa.Modal.MessageBoxController;
            if (!ErrorExpected && box.Visible && box.Title != null && box.Title.StartsWith("Ooops"))
                throw new Xunit.Sdk.XunitException("The game reported an error:\n" + global::PrinoZa.Logger.GetLog());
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

        public T Wait<T>(Task<T> task, int timeoutMilliseconds = 10000)
        {
            RunUntil(() => task.IsCompleted, timeoutMilliseconds);
            return task.Result;
        }

        public void Wait(Task task, int timeoutMilliseconds = 10000)
        {
            RunUntil(() => task.IsCompleted, timeoutMilliseconds);
            task.Wait();
        }

        /// <summary>A song of the test content (Content/480p/Test), as the song menu hands it on.</summary>
        public static SongDescription Song(string name, int seconds)
        {
            return new SongDescription("Artist", "Title " + name, "Album", TimeSpan.FromSeconds(seconds), "Test/" + name);
        }

        /// <summary>Starts a run as the difficulty menu and the editor menus do.</summary>
        public void Play(SheetDescription sheetDescription, SongDescription song, GameMode mode, Difficulty difficulty)
        {
            Wait(Game.Play(sheetDescription, song, mode, difficulty));
        }

        /// <summary>A finger on the touchscreen, at a screen position.</summary>
        public void Touch(int id, TouchLocationState state, Vector2 position)
        {
            OnTouchEvent.Invoke(PrinoZa.ScreenManager.InputManager, new object[] { new TouchLocation(id, state, position) });
        }

        public void Tap(Vector2 position)
        {
            Touch(7, TouchLocationState.Pressed, position);
            Frame();
            Touch(7, TouchLocationState.Released, position);
            Frame();
        }

        /// <summary>Taps the middle of a control.</summary>
        public void TapControl(DalviLia.Framework.Forms.Control control)
        {
            Tap(control.PointToScreen(new Vector2(control.Size.Width / 2f, control.Size.Height / 2f)));
        }

        /// <summary>The screen position of the end-zone arc at a pitch, where a note of that pitch arrives.</summary>
        public Vector2 ArcPosition(float pitch)
        {
            var interpolation = Game.EndZoneScreen.Interpolation;
            return Game.EmitterScreen.CursorManager.PointToScreen(interpolation.ToPosition(interpolation.ToAngle(pitch)));
        }

        /// <summary>Holds a finger on the arc at the pitch from just before a time to just after another.</summary>
        public void Hold(float pitch, TimeSpan from, TimeSpan to)
        {
            RunUntil(() => Now >= from - TimeSpan.FromMilliseconds(60), 20000);
            Touch(1, TouchLocationState.Pressed, ArcPosition(pitch));
            Frame();
            if (Game.EmitterScreen.CursorManager.Cursors.Count == 0)
                throw new Xunit.Sdk.XunitException("The touch made no cursor (message box: " + PrinoZa.Modal.MessageBoxController.Title + ")");
            RunUntil(() => Now >= to + TimeSpan.FromMilliseconds(60), 20000);
            Touch(1, TouchLocationState.Released, ArcPosition(pitch));
            Frame();
        }

        /// <summary>Runs frames until the screen is the current one of its layer.</summary>
        public void WaitForScreen(DalviLia.Framework.Forms.Screen screen)
        {
            RunUntil(() => screen.Layer.Current == screen && screen.Layer.Next == null, 3000);
        }

        /// <summary>Quits a run and goes back to the menu, as Quit and Back on the results screen do.</summary>
        public void BackToMenu()
        {
            if (Game.Layer.Visible)
            {
                if (Game.GameState != GameState.Stopped && Game.GameState != GameState.Ended)
                    Game.Stop();
                Game.Layer.Hide();
                PrinoZa.Menu.Layer.Show();
            }
            RunFor(300);
            // The menu offers the tutorial until it has been played: "No".
            if (PrinoZa.Modal.MessageBoxController.Visible)
                PrinoZa.Modal.MessageBoxController.Hide();
            RunFor(300);
        }

        public void Dispose()
        {
            Do(() => PrinoZa.Dispose());
            work.CompleteAdding();
            Server.Dispose();
            Directory.Delete(Home, true);
        }
    }

    [CollectionDefinition("Game")]
    public class GameCollection : ICollectionFixture<GameFixture>
    {
    }
}
