/*
 * Tests how SongRepository loads songs: built-in albums and featured ones are matched against the
 * server's song list, and the results go to cache files on disk. The fixed ids are shared between
 * the fake server's JSON and the assertions, so a match can be checked by id. The online test runs
 * a full load, then checks the matches, the four cache files, the top list and DeleteCache. The
 * offline test first fills the caches online, then opens a second repository against a server that
 * answers 503 to everything and checks that the cached ids and matches come back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using PrinoZa.Entities;
using PrinoZa.Repository;
using PrinoZa.Repository.Cache;
using Xunit;
using Response = Core.Tests.TestServer.Response;

namespace Core.Tests
{
    /// <summary>
    /// The song load of SongRepository: the device's albums and the featured ones matched against
    /// the server's songs, and the local, remote and featured caches it keeps on disk.
    /// </summary>
    public class CacheTests
    {
        /// <summary>
        /// RemoteSame has the artist and title of a built-in song, RemoteOther matches no local
        /// song, and RemoteFeatured has the artist and title of the featured album's song.
        /// </summary>
        private static readonly Guid RemoteSame = Guid.NewGuid();
        private static readonly Guid RemoteOther = Guid.NewGuid();
        private static readonly Guid RemoteFeatured = Guid.NewGuid();
        private static readonly Guid FeaturedSongId = Guid.NewGuid();

        /// <summary>
        /// One album with two songs; the tests find them by title.
        /// </summary>
        private static Album[] BuiltInAlbums()
        {
            var songs = new List<SongDescription>
            {
                new SongDescription("Daft Punk", "One More Time", "Discovery", TimeSpan.FromSeconds(320), "Songs/OneMoreTime"),
                new SongDescription("Daft Punk", "Aerodynamic", "Discovery", TimeSpan.FromSeconds(212), "Songs/Aerodynamic")
            };
            return new[] { new Album("Daft Punk", "Discovery", songs, null) };
        }

        /// <summary>
        /// One server song as JSON; "PT3M" is an ISO 8601 duration of three minutes.
        /// </summary>
        private static string Song(Guid id, string artist, string title)
        {
            return "{\"RowKey\":\"" + id + "\",\"Artist\":\"" + artist + "\",\"Title\":\"" + title + "\",\"Duration\":\"PT3M\"}";
        }

        /// <summary>
        /// The path handler sits inside Repositories.Server with the check-in answer from
        /// Repositories.CheckIn(30); it returns null for any path it does not handle.
        /// </summary>
        private static Func<TestServer.Request, Response> OnlineServer()
        {
            return Repositories.Server(Repositories.CheckIn(30), r =>
            {
                switch (r.Path)
                {
                    case "/featured/albums":
                        // One featured album with a single song, id FeaturedSongId, whose artist
                        // and title equal RemoteFeatured's on /songs.
                        return Response.Json("[{\"RowKey\":\"" + Guid.NewGuid() + "\",\"Artist\":\"Featured Band\",\"Name\":\"Featured Album\",\"FeaturedSongs\":[{\"Id\":\"" +
                                             FeaturedSongId + "\",\"Artist\":\"Featured Band\",\"Title\":\"Free Song\",\"Duration\":\"PT3M\",\"PlaybackUrl\":\"http://127.0.0.1/free.m4a\"}]}]");
                    case "/songs":
                        // A single page (TotalPages 1, NextPage 0) holding the three remote songs.
                        return Response.Json("{\"Date\":\"2024-01-01T00:00:00Z\",\"Page\":0,\"NextPage\":0,\"TotalPages\":1,\"Songs\":[" +
                                             Song(RemoteSame, "Daft Punk", "One More Time") + "," + Song(RemoteOther, "Someone", "Something Else") + "," +
                                             Song(RemoteFeatured, "Featured Band", "Free Song") + "]}");
                    // One featured sheet whose song is RemoteSame, so it can be tied to the local
                    // One More Time.
                    case "/recommendations/prinozateam":
                        return Response.Json("[{\"RowKey\":\"" + Guid.NewGuid() + "\",\"AuthorName\":\"PrinoZa Team\",\"SongBase\":" + Song(RemoteSame, "Daft Punk", "One More Time") + "}]");
                }
                return null;
            });
        }

        private static SongDescription LocalSong(CloudRepository repository, string title)
        {
            // Searches every local album, which holds the featured song too; First throws if no
            // song has the title, failing the test there.
            return repository.SongRepository.LocalAlbums.Values.SelectMany(songs => songs).First(song => song.Title == title);
        }

        private static bool Stored(string name)
        {
            return File.Exists(Path.Combine(TestEnvironment.StorageFolder, name));
        }

        [Fact]
        public async Task OnlineLoadMatchesTheSongsAndFillsTheCaches()
        {
            CloudRepository repository = Repositories.New(builtInAlbums: BuiltInAlbums());
            // The server is set before the load begins, since the load asks it for check-in, songs
            // and featured albums.
            TestEnvironment.Server.Reset(OnlineServer());

            await repository.SongRepository.AssertLoaded(true);

            Assert.Equal(LoadState.LoadedOnline, repository.SongRepository.OnlineLoadState);
            SongDescription oneMoreTime = LocalSong(repository, "One More Time");
            // Checked against a threshold because the score is a computed float, not an exact
            // value.
            Assert.True(oneMoreTime.MatchingSongs[RemoteSame] > 0.95f);
            // A song that does not match gets no entry at all, not an entry with a low score.
            Assert.False(oneMoreTime.MatchingSongs.ContainsKey(RemoteOther));
            Assert.True(LocalSong(repository, "Free Song").MatchingSongs[RemoteFeatured] > 0.95f);
            Assert.Equal("Featured Album", Assert.Single(repository.SongRepository.FeaturedAlbums).Name);

            Assert.True(Stored("cache.lcl") && Stored("cache.rmt") && Stored("cache.rmd") && Stored("cache.ftr"));
            Assert.True(repository.SongRepository.GetCacheSize() > 0);
            // A new RemoteCache filled from disk proves what the file holds; the count is 3
            // because /songs returned three songs.
            var remote = new RemoteCache();
            remote.Load();
            Assert.Equal(3, remote.Count);
            SongBase song;
            Assert.True(remote.TryGetValue(RemoteSame, out song));
            Assert.Equal("One More Time", song.Title);
            // The score is kept on both sides: the remote song records the local song's id with
            // the same value.
            Assert.Equal(oneMoreTime.MatchingSongs[RemoteSame], song.MatchingSongs[oneMoreTime.Id]);

            // the online lists are open once the load went online
            List<SheetDescription> top = await repository.GetTopSheets(TopListType.Featured, true);
            SheetDescription sheet = Assert.Single(top);
            Assert.Equal(SheetType.Remote, sheet.SheetType);
            // The remote sheet's song is linked back to the local song through MatchingSongs.
            Assert.True(sheet.SongBase.MatchingSongs.ContainsKey(oneMoreTime.Id));

            repository.SongRepository.DeleteCache();
            // After DeleteCache the size is 0 and the cache files are gone; cache.ftr is checked
            // as one of them.
            Assert.Equal(0, repository.SongRepository.GetCacheSize());
            Assert.False(Stored("cache.ftr"));
        }

        [Fact]
        public async Task OfflineTheCachesAreUsedAndNotTheServer()
        {
            CloudRepository online = Repositories.New(builtInAlbums: BuiltInAlbums());
            TestEnvironment.Server.Reset(OnlineServer());
            await online.SongRepository.AssertLoaded(true);
            // Kept to show that the offline load reuses the cached local id rather than making a
            // new one.
            Guid cachedId = LocalSong(online, "One More Time").Id;

            // the game starts again without a connection
            var finished = new List<string>();
            // Opened with a list that collects the messages of finished loads; "Connection failed"
            // is expected in it.
            CloudRepository offline = Repositories.Open(finished, BuiltInAlbums());
            TestEnvironment.Server.Reset(r => Response.Code(503));
            await offline.SongRepository.AssertLoaded(false);

            Assert.Equal(LoadState.LoadFailed, offline.SongRepository.OnlineLoadState);
            Assert.Contains("Connection failed", finished);
            SongDescription oneMoreTime = LocalSong(offline, "One More Time");
            Assert.Equal(cachedId, oneMoreTime.Id);
            Assert.True(oneMoreTime.MatchingSongs[RemoteSame] > 0.95f);
            Assert.Equal("Featured Album", Assert.Single(offline.SongRepository.FeaturedAlbums).Name);
            // With the online load failed, the top list gives null.
            Assert.Null(await offline.GetTopSheets(TopListType.Featured, false));

            // after a failed online load, a local reload stays offline
            int requests = TestEnvironment.Server.Requests.Count;
            await offline.SongRepository.ReloadLocal();
            // Equal request counts show that ReloadLocal did not call the server.
            Assert.Equal(requests, TestEnvironment.Server.Requests.Count);
            Assert.Equal(LoadState.LoadFailed, offline.SongRepository.OnlineLoadState);
        }
    }
}
