using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using DalviLia.Framework.Forms;
using DalviLia.Framework.Input;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using PrinoZa.MenuLayer;
using PrinoZa.Server;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Menu.Tests
{
    /// <summary>The game's activity, recording the intents the game hands to other apps.</summary>
    public class RecordingActivity : PrinoZa.PrinoZaActivity
    {
        public List<Intent> Started { get; } = new List<Intent>();

        public override void StartActivityForResult(Intent intent, int requestCode)
        {
            lock (Started) Started.Add(intent);
            base.StartActivityForResult(intent, requestCode);
        }

        public override void StartActivity(Intent intent)
        {
            lock (Started) Started.Add(intent);
            base.StartActivity(intent);
        }
    }

    /// <summary>
    /// The whole game as the activity starts it (PrinoZa on the 800x480 screen), headless, with the
    /// stand-in server on a free port for the cloud, the music store, the image proxy and the
    /// analytics collector. The agreement is accepted, so the menus are on screen.
    /// </summary>
    public sealed class MenuFixture : IDisposable
    {
        private static readonly MethodInfo OnTouchEvent = typeof(InputManager).GetMethod("OnTouchEvent", BindingFlags.NonPublic | BindingFlags.Instance);

        [DllImport("libc", EntryPoint = "setenv")]
        private static extern int SetEnv(string name, string value, int overwrite);

        private static void Set(string name, string value)
        {
            // SDL and OpenAL read the native environment; the game reads the managed one.
            SetEnv(name, value, 1);
            Environment.SetEnvironmentVariable(name, value);
        }

        public MenuFixture()
        {
            Set("SDL_VIDEODRIVER", "offscreen");
            Set("ALSOFT_DRIVERS", "null");
            Home = Path.Combine(Path.GetTempPath(), "prinoza-menu-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Home);
            Set("HOME", Home);

            Server = new StandInServer();
            Server.Start();
            Set("PRINOZA_SERVER_URL", Server.BaseUrl);
            Set("PRINOZA_MUSIC_STORE_URL", Server.BaseUrl + "/");
            Set("PRINOZA_IMAGE_PROXY_URL", Server.BaseUrl + "/gadgets/proxy/");
            Set("PRINOZA_ANALYTICS_URL", Server.BaseUrl + "/collect");

            Activity = new RecordingActivity();
            Microsoft.Xna.Framework.Game.Activity = Activity;
            PrinoZa = new PrinoZa.PrinoZa();
            RunUntil(() => PrinoZa.Menu.Layer.Visible || PrinoZa.Agreement.Layer.Visible, 30000);
            if (!PrinoZa.Menu.Layer.Visible)
            {
                Wait(PrinoZa.Agreement.AgreementController.OnAgreeSelected());
            }
            // The first arrival on the main menu offers the tutorial: declined.
            RunUntil(() => Box.Visible, 10000);
            Box.OnPress(1);
            RunUntil(() => Menu.MenuLayer.Current == Menu.MainMenuScreen && !Box.Visible, 10000);
        }

        public string Home { get; private set; }
        public StandInServer Server { get; private set; }
        public RecordingActivity Activity { get; private set; }
        public PrinoZa.PrinoZa PrinoZa { get; private set; }

        public PrinoZa.MenuLayer.Menu Menu
        {
            get { return PrinoZa.Menu; }
        }

        public PrinoZa.ModalLayer.Controllers.MessageBoxController Box
        {
            get { return PrinoZa.Modal.MessageBoxController; }
        }

        /// <summary>Runs one frame, then sleeps what is left of 16 ms; a reported error fails the test.</summary>
        public void Frame()
        {
            var watch = Stopwatch.StartNew();
            PrinoZa.RunOneFrame();
            if (Box.Visible && Box.Title != null && Box.Title.StartsWith("Ooops"))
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

        public void RunUntil(Func<bool> condition, int timeoutMilliseconds = 10000)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.ElapsedMilliseconds < timeoutMilliseconds, "timed out");
                Frame();
            }
        }

        public T Wait<T>(Task<T> task, int timeoutMilliseconds = 15000)
        {
            RunUntil(() => task.IsCompleted, timeoutMilliseconds);
            return task.Result;
        }

        public void Wait(Task task, int timeoutMilliseconds = 15000)
        {
            RunUntil(() => task.IsCompleted, timeoutMilliseconds);
            task.Wait();
        }

        /// <summary>A tap of the finger on the middle of a control, at its place on the screen.</summary>
        public void Tap(Control control)
        {
            var position = control.PointToScreen(new Vector2(control.Size.Width / 2f, control.Size.Height / 2f));
            OnTouchEvent.Invoke(PrinoZa.ScreenManager.InputManager, new object[] { new TouchLocation(7, TouchLocationState.Pressed, position) });
            Frame();
            OnTouchEvent.Invoke(PrinoZa.ScreenManager.InputManager, new object[] { new TouchLocation(7, TouchLocationState.Released, position) });
            Frame();
        }

        /// <summary>Navigates the menu layer to a screen and waits until it is shown and settled.</summary>
        public void Show(Screen screen)
        {
            screen.Navigate();
            RunUntil(() => Menu.MenuLayer.Current == screen && Menu.MenuLayer.Next == null);
        }

        /// <summary>Answers the message box that the game shows with the button at an index.</summary>
        public string Answer(int button)
        {
            RunUntil(() => Box.Visible);
            string title = Box.Title;
            Box.OnPress(button);
            Frame();
            return title;
        }

        public List<Intent> Started()
        {
            lock (Activity.Started) return new List<Intent>(Activity.Started);
        }

        public void Dispose()
        {
            PrinoZa.Dispose();
            Server.Dispose();
        }
    }

    [CollectionDefinition("Menu")]
    public class MenuCollection : ICollectionFixture<MenuFixture>
    {
    }
}
