using System;
using System.IO;
using System.Runtime.CompilerServices;
using DalviLia.Framework.IO;
using DalviLia.Framework.Store;
using Microsoft.Xna.Framework;
using PrinoZa.Entities.Save;
using PrinoZa.Save;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Core.Tests
{
    /// <summary>
    /// What the game sets up before these parts run: the app's storage folder (a fresh temporary
    /// HOME), the activity, the box types (as PrinoZa.cs registers them) and the server address
    /// (a local listener, see TestServer).
    /// </summary>
    static class TestEnvironment
    {
        public static string Home { get; private set; }

        public static TestServer Server { get; private set; }

        [ModuleInitializer]
        internal static void Init()
        {
            Home = Path.Combine(Path.GetTempPath(), "prinoza-core-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Home);
            Environment.SetEnvironmentVariable("HOME", Home);
            // the storage folder is relative when the platform has no documents folder
            Directory.SetCurrentDirectory(Home);
            AppDomain.CurrentDomain.ProcessExit += (sender, args) =>
            {
                try { Directory.Delete(Home, true); } catch (IOException) { }
            };

            Server = new TestServer();
            Environment.SetEnvironmentVariable("PRINOZA_SERVER_URL", Server.Url);
            Environment.SetEnvironmentVariable("PRINOZA_MUSIC_STORE_URL", Server.Url + "store/");

            Game.Activity = new AndroidGameActivity();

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

        /// <summary>
        /// The folder the app's Local storage writes to (as AndroidStorage makes it).
        /// </summary>
        public static string StorageFolder
        {
            get { return Path.GetFullPath(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Local")); }
        }

        /// <summary>
        /// Empties the app's storage, so a test starts as a fresh install.
        /// </summary>
        public static void ClearStorage()
        {
            if (Directory.Exists(StorageFolder))
            {
                foreach (string file in Directory.GetFiles(StorageFolder))
                {
                    File.Delete(file);
                }
            }
        }
    }
}
