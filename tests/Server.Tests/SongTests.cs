/*
 * Checks that featured albums load from the server and are saved to the cache. A later device,
 * with the server made unavailable, must still get the same album from the cache. The two devices
 * share the storage folder, which is how the second one finds what the first one saved.
 */
using System.Linq;
using System.Threading.Tasks;
using PrinoZa.Entities;
using Xunit;

namespace PrinoZa.Server.Tests
{
    public class SongTests
    {
        [Fact]
        public async Task FeaturedAlbumsAreLoadedAndKeptInTheCache()
        {
            var online = new Device();
            await online.Repository.SongRepository.FeaturedCache.LoadOnline();

            Assert.True(online.Repository.SongRepository.FeaturedCache.LoadedOnline);
            var album = Assert.Single(online.Repository.SongRepository.FeaturedAlbums);
            Assert.Equal("Quiet Demo", album.Name);
            Assert.Equal(2, album.Songs.Count);
            // Each featured song's playback address must point at the test server.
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
                // The flag is reset in finally, so the later tests reach the server even if an
                // assert failed.
                StandIn.Server.Unavailable = false;
            }
        }
    }
}
