using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using DalviLia.Framework.Web;
using PrinoZa.Entities;
using PrinoZa.WebServices;
using Xunit;

namespace PrinoZa.Server.Tests
{
    public class SongTests
    {
        [Fact]
        public async Task TheFourTopListsAreRead()
        {
            var device = await Device.CheckedIn();

            var team = await device.Repository.GetTopSheets(TopListType.Featured, true);
            var best = await device.Repository.GetTopSheets(TopListType.BestRated, true);
            var played = await device.Repository.GetTopSheets(TopListType.MostPlayed, true);
            var latest = await device.Repository.GetTopSheets(TopListType.Recent, true);

            Assert.NotEmpty(team);
            Assert.All(team, sheet => Assert.Equal("PrinoZa Team", sheet.AuthorName));
            Assert.True(best.Count > 1);
            Assert.Equal(best.Select(s => s.Rating).OrderByDescending(r => r), best.Select(s => s.Rating));
            Assert.Equal(played.Select(s => s.PlayCount).OrderByDescending(r => r), played.Select(s => s.PlayCount));
            Assert.NotEmpty(latest);
            Assert.All(latest, sheet => Assert.Equal(SheetType.Remote, sheet.SheetType));
        }

        [Fact]
        public async Task FeaturedAlbumsAreLoadedAndKeptInTheCache()
        {
            var online = new Device();
            await online.Repository.SongRepository.FeaturedCache.LoadOnline();

            Assert.True(online.Repository.SongRepository.FeaturedCache.LoadedOnline);
            var album = Assert.Single(online.Repository.SongRepository.FeaturedAlbums);
            Assert.Equal("Quiet Demo", album.Name);
            Assert.Equal(2, album.Songs.Count);
            Assert.All(album.Songs.Cast<FeaturedSong>(), song => Assert.StartsWith(StandIn.Server.BaseUrl, song.PlaybackUrl));
            Assert.True(online.Repository.SongRepository.LocalAlbums.ContainsKey("Quiet Demo"));

            StandIn.Server.Unavailable = true;
            try
            {
                var offline = new Device();
                await offline.Repository.SongRepository.FeaturedCache.LoadOnline();

                Assert.False(offline.Repository.SongRepository.FeaturedCache.LoadedOnline);
                var cached = Assert.Single(offline.Repository.SongRepository.FeaturedAlbums);
                Assert.Equal(album.Id, cached.Id);
                Assert.Equal(album.Songs.Select(s => s.Title), cached.Songs.Select(s => s.Title));
            }
            finally
            {
                StandIn.Server.Unavailable = false;
            }
        }

        [Fact]
        public async Task SongPagesReachTheSongRepositoryAndAreMatched()
        {
            var builtIn = new SongDescription("Northbound", "Mile Marker", "Long Roads", TimeSpan.FromSeconds(232), "Collection1/Song1");
            var other = new SongDescription("Nobody Known", "Nothing Alike", "Long Roads", TimeSpan.FromSeconds(90), "Collection1/Song2");
            var device = new Device(new Album("Northbound", "Long Roads", new List<SongDescription> { builtIn, other }, null));
            // A fresh start: the song caches the other tests' devices left in the shared storage go.
            device.Repository.SongRepository.DeleteCache();

            await device.Repository.SongRepository.AssertLoaded(true);

            Assert.Equal(LoadState.LoadedOnline, device.Repository.SongRepository.OnlineLoadState);
            var mileMarker = new Guid("00000000-0000-4000-8000-000000000303");
            Assert.True(builtIn.MatchingSongs.ContainsKey(mileMarker));
            Assert.True(builtIn.MatchingSongs[mileMarker] > 0.95f);
            Assert.DoesNotContain(other.MatchingSongs, match => match.Value > 0.95f);

            // The featured songs join the local songs and find their entries in the song list.
            var featured = device.Repository.SongRepository.LocalAlbums["Quiet Demo"];
            Assert.Equal(2, featured.Count);
            Assert.All(featured, song => Assert.Contains(song.MatchingSongs, match => match.Key != song.Id && match.Value > 0.95f));

            var sheets = new List<SheetDescription>();
            Assert.True(await device.Repository.GetSheetDescriptions(builtIn, Guid.NewGuid(), true, (id, local) => { }, (id, remote) => sheets.AddRange(remote)));
            Assert.Contains(sheets, sheet => sheet.SongBase.Id == mileMarker);
        }

        [Fact]
        public async Task StoreSearchFindsTheStandInsSongs()
        {
            var songs = await new ItunesMusicService().SearchTracks("northbound mile", 25, 100);

            var song = Assert.Single(songs);
            Assert.Equal("Mile Marker", song.Title);
            Assert.Equal("Northbound", song.Artist);
            Assert.Equal(TimeSpan.FromSeconds(232), song.Duration);
            Assert.StartsWith(StandIn.Server.BaseUrl, song.Link);
            Assert.StartsWith(StandIn.Server.BaseUrl, song.ImageUrl);
        }

        [Fact]
        public async Task AlbumArtComesThroughTheImageProxy()
        {
            var album = new FeaturedAlbum { AlbumArtUrl = StandIn.Server.BaseUrl + "/files/art.png" };

            using (var image = new MemoryStream())
            {
                await Download.ToStream(album.AlbumArtResizedUrl, image);

                Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, image.ToArray().Take(4));
            }
        }
    }
}
