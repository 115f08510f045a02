// Stand-in for what Android does to start this app, and no more: it creates the activity marked
// [Activity(MainLauncher = true)] (SplashActivity), calls its OnCreate and runs the main looper's
// Handler queue; the splash's StartActivity(typeof(PrinoZaActivity)) creates the game activity,
// whose OnCreate creates the game and runs it until its window is closed.
// The phone's touchscreen is the mouse pointer here (see Phone), its Back key is Escape
// (DalviLia.Framework's Screen reads Keys.Escape as Back). Before that the host starts the stand-in server
// (stubs/Server) in this process and points the app's outside addresses at it.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.App;
using Android.OS;
using DalviLia.Framework.Threading;
using PrinoZa.Server;

namespace PrinoZa.Host
{
    public static class Program
    {
        /// <summary>The game server's address; when set, no stand-in server is started.</summary>
        public const string ServerUrlVariable = "PRINOZA_SERVER_URL";
        /// <summary>The app's private files folder (Android's /data/data/package/files).</summary>
        public const string DataDirVariable = "PRINOZA_DATA_DIR";

        public static int Main(string[] args)
        {
            UseDataDir();
            using (StandInServer server = StartServer())
            {
                Launch();
            }
            return 0;
        }

        /// <summary>
        /// Android gives each app a private files folder, which Xamarin names SpecialFolder.Personal
        /// and DalviLia.Framework's storage keeps its files under. On Linux .NET reads that folder from
        /// XDG_DOCUMENTS_DIR (else ~/Documents if it exists, else the working directory), so the
        /// host sets it for this process: PRINOZA_DATA_DIR, else ~/.local/share/PrinoZa.
        /// </summary>
        public static void UseDataDir()
        {
            string dir = Environment.GetEnvironmentVariable(DataDirVariable);
            if (string.IsNullOrEmpty(dir))
                dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "PrinoZa");
            dir = Path.GetFullPath(dir);
            Directory.CreateDirectory(dir);
            Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", dir);
            Console.WriteLine("[host] app data in " + dir);
        }

        /// <summary>
        /// Starts the stand-in server on 127.0.0.1 (port PRINOZA_SERVER_PORT, else a free one)
        /// unless PRINOZA_SERVER_URL already names a server, and points every outside address
        /// setting that is not set yet at it. Returns null when no server was started.
        /// </summary>
        public static StandInServer StartServer()
        {
            StandInServer server = null;
            string url = Environment.GetEnvironmentVariable(ServerUrlVariable);
            if (string.IsNullOrEmpty(url))
            {
                int port;
                if (!int.TryParse(Environment.GetEnvironmentVariable(global::PrinoZa.Server.Program.PortVariable), out port))
                    port = 0;
                server = new StandInServer(port);
                server.Start();
                url = server.BaseUrl;
                Console.WriteLine("[host] stand-in server on " + url);
            }
            url = url.TrimEnd('/');
            SetDefault(ServerUrlVariable, url);
            SetDefault("PRINOZA_IMAGE_PROXY_URL", url + "/gadgets/proxy/");
            SetDefault("PRINOZA_MUSIC_STORE_URL", url + "/");
            SetDefault(GoogleAnalytics.CollectorUrlVariable, url + "/collect");
            return server;
        }

        private static void SetDefault(string name, string value)
        {
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable(name)))
                Environment.SetEnvironmentVariable(name, value);
        }

        /// <summary>
        /// What Android does when the app's icon is tapped: creates the MainLauncher activity, calls
        /// its OnCreate and runs the main looper until its queue is empty (here: once the game
        /// activity started from the queue has closed its game).
        /// </summary>
        public static void Launch()
        {
            Type main = typeof(PrinoZaActivity).Assembly.GetTypes().Single(t =>
            {
                var attribute = t.GetCustomAttribute<ActivityAttribute>();
                return attribute != null && attribute.MainLauncher;
            });
            Phone.AttachToNextGame();
            var activity = (Activity)Activator.CreateInstance(main);
            new Instrumentation().CallActivityOnCreate(activity, null);
            Looper.Loop();
        }
    }

    /// <summary>
    /// What the phone does around the running game that DesktopGL does not.
    /// - A phone has a touchscreen, which MonoGame reports as a connected TouchPanel; DalviLia.Framework's
    ///   InputManager then reads it. This machine has none, and DesktopGL does not turn the mouse
    ///   into touches, so when no touch panel is connected the InputManager's mouse path (the
    ///   pointer as virtual touch id -1) is turned on and the pointer shown.
    /// - On the phone Game.Exit only moves the app to the back (MonoGame for Android calls
    ///   MoveTaskToBack) and Android pauses the activity, which MonoGame turns into
    ///   Game.OnDeactivated, where the game saves. DesktopGL ends its loop without deactivating
    ///   (so does closing the window), so the game is deactivated as it exits, through MonoGame's
    ///   platform IsActive (internal: set by reflection), as the phone's pause would.
    /// </summary>
    public static class Phone
    {
        public static void AttachToNextGame()
        {
            WhenGameRuns(game =>
            {
                var input = game.ScreenManager.InputManager;
                if (!input.IsTouchPanelEnabled)
                {
                    input.IsMouseEnabled = true;
                    input.IsMouseVisible = true;
                }
                game.Exiting += (sender, e) => Deactivate(game);
            });
        }

        private static void Deactivate(Microsoft.Xna.Framework.Game game)
        {
            object platform = typeof(Microsoft.Xna.Framework.Game).GetField("Platform", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(game);
            platform.GetType().GetProperty("IsActive").SetValue(platform, false);
        }

        /// <summary>
        /// Runs the action on the game's thread in the first frame of the game that the next
        /// PrinoZaActivity creates (the activity's OnCreate keeps its thread in Game.Run).
        /// </summary>
        public static void WhenGameRuns(Action<global::PrinoZa.PrinoZa> action)
        {
            var previous = Microsoft.Xna.Framework.Game.Activity;
            var watcher = new Thread(() =>
            {
                PrinoZaActivity activity;
                while ((activity = Microsoft.Xna.Framework.Game.Activity as PrinoZaActivity) == null || activity == previous || activity.Game == null)
                    Thread.Sleep(5);
                var game = activity.Game;
                game.ScreenManager.Dispatcher.BeginInvoke(DispatcherType.Update, () => action(game));
            });
            watcher.IsBackground = true;
            watcher.Start();
        }
    }
}
