using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using DalviLia.Framework;
using DalviLia.Framework.IO;
using DalviLia.Framework.Store;
using Microsoft.Xna.Framework;
using PrinoZa.Entities;
using PrinoZa.Entities.Save;
using PrinoZa.Repository;
using PrinoZa.Save;
using Xunit;

// The tests share one stand-in server and one storage folder, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PrinoZa.Server.Tests
{
    /// <summary>
    /// Starts the stand-in server once for the test run and points the client's settings at it, as
    /// the start command does, before any client class reads them.
    /// </summary>
    public static class StandIn
    {
        public static StandInServer Server { get; private set; }

        [ModuleInitializer]
        internal static void Start()
        {
            // The client's storage lives under the home folder: one fresh folder per run.
            string home = Path.Combine(Path.GetTempPath(), "prinoza-server-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(home);
            Environment.SetEnvironmentVariable("HOME", home);
            // Personal (HOME/Documents here) does not exist, so GetFolderPath gives "" and the
            // storage folders are made relative to the working folder: that is the fresh folder too.
            Directory.SetCurrentDirectory(home);
            AppDomain.CurrentDomain.ProcessExit += (sender, args) =>
            {
                try { Directory.Delete(home, true); } catch { }
            };
            Environment.SetEnvironmentVariable("SDL_VIDEODRIVER", "offscreen");
            Environment.SetEnvironmentVariable("ALSOFT_DRIVERS", "null");

            Server = new StandInServer();
            Server.Start();
            Environment.SetEnvironmentVariable("PRINOZA_SERVER_URL", Server.BaseUrl);
            Environment.SetEnvironmentVariable("PRINOZA_IMAGE_PROXY_URL", Server.BaseUrl + "/gadgets/proxy/");
            Environment.SetEnvironmentVariable("PRINOZA_MUSIC_STORE_URL", Server.BaseUrl + "/");
            Environment.SetEnvironmentVariable("PRINOZA_ANALYTICS_URL", Server.BaseUrl + "/collect");

            // What Android gives the game: its activity (DeviceInfo reads the screen from it).
            Game.Activity = new AndroidGameActivity();

            // The box types the game registers at its start (PrinoZa/src/PrinoZa.cs).
            Box.RegisterType("shit".ToUInt32(), typeof(SheetBox));
            Box.RegisterType("note".ToUInt32(), typeof(NoteBox));
            Box.RegisterType("desc".ToUInt32(), typeof(DescriptionBox));
            Box.RegisterType("song".ToUInt32(), typeof(SongBox));
            Box.RegisterType("user".ToUInt32(), typeof(UserBox));
            Box.RegisterType("opts".ToUInt32(), typeof(SettingsBox));
            Box.RegisterType("penz".ToUInt32(), typeof(MonetizationBox));
            Box.RegisterType("mset".ToUInt32(), typeof(MonetizationSettingsBox));
            Box.RegisterType("prod".ToUInt32(), typeof(InAppProductBox));
            Box.RegisterType("stor".ToUInt32(), typeof(StoreBox));
            Box.RegisterType("mtch".ToUInt32(), typeof(MatchBox));
            Box.RegisterType("ftal".ToUInt32(), typeof(FeaturedAlbumBox));
            Box.RegisterType("ftso".ToUInt32(), typeof(FeaturedSongBox));
            Box.RegisterType("ftch".ToUInt32(), typeof(FeaturedCacheBox));
        }

        /// <summary>A seeded sheet by "PrinoZa Team" (premium price).</summary>
        public static readonly Guid TeamSheet2 = new Guid("00000000-0000-4000-8000-000000000403");
    }

    /// <summary>
    /// One device: a new user and the repository the game builds for it.
    /// </summary>
    public class Device
    {
        public User User { get; private set; }
        public CloudRepository Repository { get; private set; }

        public Device()
        {
            User = new User();
            User.New();
            Repository = new CloudRepository(User, () => new Album[0], (message, progress, cancel) => { }, message => { }, () => { });
        }

        public static async Task<Device> CheckedIn()
        {
            var device = new Device();
            Assert.True(await device.Repository.CheckIn());
            return device;
        }

        public UserRecord OnServer
        {
            get { lock (StandIn.Server.State.Lock) return StandIn.Server.State.Users[User.Id]; }
        }
    }
}
