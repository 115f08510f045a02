using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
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

        /// <summary>
        /// MonoGame's queue of work that other threads hand to the game's thread (textures made
        /// while loading off the game thread). Game.Run empties it after every frame; RunOneFrame
        /// does not, so Frame does.
        /// </summary>
        private static readonly MethodInfo RunQueuedWork = typeof(Microsoft.Xna.Framework.Game).Assembly.GetType("Microsoft.Xna.Framework.Threading").GetMethod("Run", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);

        /// <summary>
        /// MonoGame's record of the game's thread. xunit may run the tests of the collection on
        /// different threads, so the thread that runs a frame is made the game's thread.
        /// </summary>
        private static readonly FieldInfo GameThreadId = typeof(Microsoft.Xna.Framework.Game).Assembly.GetType("Microsoft.Xna.Framework.Threading").GetFields(BindingFlags.NonPublic | BindingFlags.Static).First(f => f.FieldType == typeof(int) && f.Name.ToLowerInvariant().Contains("mainthreadid"));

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
            // The app's storage folders are made in the working directory (SpecialFolder.Personal is "" on Linux).
            Directory.SetCurrentDirectory(Home);

            Server = new StandInServer();
            SeedBuiltInAlbum(Server.State);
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

        public static readonly string[] BuiltInTitles = { "Placeholder One", "Placeholder Two", "Placeholder Three" };

        /// <summary>Sheets of the first built-in song on the server, one per bucket of the sheet list.</summary>
        public static readonly (string Name, bool Featured, float Rating, int Votes)[] BucketSheets =
        {
            ("Featured", true, 4.8f, 20),
            ("Perfect", false, 4.5f, 12),
            ("Good", false, 3.8f, 10),
            ("Average", false, 3.2f, 10),
            ("Poor", false, 2.0f, 10)
        };

        /// <summary>
        /// The server knows the songs of the game's built-in album (Content/Placeholders.txt), so
        /// matchmaking pairs them; the first one has a sheet for every bucket of the sheet list.
        /// </summary>
        private static void SeedBuiltInAlbum(global::PrinoZa.Server.State state)
        {
            var date = new DateTime(2026, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            var team = state.GetOrCreateUser(Seed.TeamUserId);
            for (int i = 0; i < BuiltInTitles.Length; i++)
            {
                var song = state.AddSong(new Guid("00000000-0000-4000-8000-0000000009" + (i + 1).ToString("00")), "PrinoZa", BuiltInTitles[i], "Collection 1", TimeSpan.FromSeconds(20 + 5 * i), date);
                // The others get one sheet each.
                for (int j = 0; j < (i == 0 ? BucketSheets.Length : 1); j++)
                {
                    var id = new Guid("00000000-0000-4000-8000-000000000" + (8 - i) + (j + 1).ToString("00"));
                    state.Sheets[id] = new SheetRecord
                    {
                        Id = id,
                        SongId = song.Id,
                        AuthorId = team.Id,
                        AuthorName = team.Name,
                        Featured = BucketSheets[j].Featured,
                        Free = true,
                        Created = date.AddDays(j),
                        SeedRating = BucketSheets[j].Rating,
                        SeedRatingCount = BucketSheets[j].Votes,
                        GzipSheet = global::PrinoZa.Server.State.BuildSheet(new[] { (0, new[] { (TimeSpan.FromSeconds(2), 0) }), (0, new[] { (TimeSpan.FromSeconds(16), 1) }) })
                    };
                }
            }
        }

        /// <summary>A song of the built-in album as the song repository holds it.</summary>
        public global::PrinoZa.Entities.SongDescription BuiltInSong(string title)
        {
            Wait(Menu.Repository.SongRepository.AssertLoaded(true), 30000);
            foreach (var album in Menu.Repository.SongRepository.Albums)
                foreach (var song in album.Songs)
                    if (song.Title == title)
                        return song;
            throw new InvalidOperationException("no built-in song " + title + " in " + string.Join(", ", System.Linq.Enumerable.SelectMany(Menu.Repository.SongRepository.Albums, a => a.Songs).Select(s => s.Artist + "/" + s.Title + "/" + s.MatchingSongs.Count)));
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
            GameThreadId.SetValue(null, Environment.CurrentManagedThreadId);
            PrinoZa.RunOneFrame();
            RunQueuedWork.Invoke(null, null);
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
                Assert.True(watch.ElapsedMilliseconds < timeoutMilliseconds, "timed out on " + Menu.MenuLayer.Current + (Box.Visible ? ", message box: " + Box.Title : "") + (PrinoZa.Modal.LoadingScreenController.Visible ? ", loading: " + PrinoZa.Modal.LoadingScreenController.Text : "") + ", modal: " + PrinoZa.Modal.MessageLayer.Current + " " + PrinoZa.Modal.LoadingLayer.Current);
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
        /// <summary>Waits until no loading screen or message covers the menus (they take the taps).</summary>
        public void Settle(int timeoutMilliseconds = 15000)
        {
            RunUntil(() =>
            {
                // The message of the day pops up once the settings load; it is closed as its
                // Close button does.
                var modal = PrinoZa.Modal;
                if (modal.MessageLayer.Current == modal.MessageMenuScreen && modal.MessageLayer.Next == null)
                    modal.MessageMenuScreen.NavigatePrevious();
                return modal.LoadingLayer.Current == null && PrinoZa.Modal.LoadingLayer.Next == null
                    && modal.MessageLayer.Current == null && modal.MessageLayer.Next == null;
            }, timeoutMilliseconds);
        }

        /// <summary>Taps a control of the menus, once nothing covers them.</summary>
        public void Tap(Control control)
        {
            Settle();
            TapOnTop(control);
        }

        /// <summary>Taps a control at once (a control of the loading screen or a message).</summary>
        public void TapOnTop(Control control)
        {
            var position = control.PointToScreen(new Vector2(control.Size.Width / 2f, control.Size.Height / 2f));
            // Every tap is a new finger, as on the touchscreen.
            int id = ++touchId;
            OnTouchEvent.Invoke(PrinoZa.ScreenManager.InputManager, new object[] { new TouchLocation(id, TouchLocationState.Pressed, position) });
            Frame();
            OnTouchEvent.Invoke(PrinoZa.ScreenManager.InputManager, new object[] { new TouchLocation(id, TouchLocationState.Released, position) });
            Frame();
        }

        private int touchId = 100;

        /// <summary>Navigates the menu layer to a screen and waits until it is shown and settled.</summary>
        public void Show(Screen screen)
        {
            if (Menu.MenuLayer.Current != screen)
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
            // The game is left to the end of the process: its textures may still be waited for by
            // loads on other threads.
            Server.Dispose();
        }
    }

    [CollectionDefinition("Menu")]
    public class MenuCollection : ICollectionFixture<MenuFixture>
    {
    }
}
