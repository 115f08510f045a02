/*
 * Checks ItunesMusicService against the local listener, which the store address in
 * PRINOZA_MUSIC_STORE_URL points to. A search sends its term and limit as query values and maps
 * each store result to a StoreSong. An error reply or an unreachable store is expected to give
 * null rather than an exception.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using PrinoZa.Entities;
using PrinoZa.WebServices;
using Xunit;
using Response = Core.Tests.TestServer.Response;

namespace Core.Tests
{
    /// <summary>
    /// ItunesMusicService against a local listener answering in the form of the iTunes Search API.
    /// </summary>
    public class MusicServiceTests
    {
        [Fact]
        public async Task SearchReturnsTheStoresSongs()
        {
            TestEnvironment.Server.Reset(r => r.Path == "/store/search"
                ? Response.Json("{\"resultCount\":1,\"results\":[{\"wrapperType\":\"track\",\"trackId\":617154366,\"trackName\":\"One More Time\"," +
                                "\"artistName\":\"Daft Punk\",\"collectionName\":\"Discovery\",\"trackTimeMillis\":320357," +
                                "\"trackViewUrl\":\"https://music.example/one-more-time\",\"artworkUrl100\":\"https://art.example/100x100bb.jpg\"}]}")
                : null);

            // The second argument is sent as limit. The third sets the artwork size: the 100x100
            // artwork URL in the reply comes back rewritten to 200x200.
            List<StoreSong> songs = await new ItunesMusicService().SearchTracks("Daft Punk - One More Time", 25, 200);

            // Exactly one request is expected, and its query string carries the term unchanged
            // along with fixed media and entity values.
            TestServer.Request request = Assert.Single(TestEnvironment.Server.Requests);
            Assert.Equal("Daft Punk - One More Time", request.Query["term"]);
            Assert.Equal("music", request.Query["media"]);
            Assert.Equal("song", request.Query["entity"]);
            Assert.Equal("25", request.Query["limit"]);
            StoreSong song = Assert.Single(songs);
            Assert.Equal("One More Time", song.Title);
            Assert.Equal("Daft Punk", song.Artist);
            Assert.Equal("Discovery", song.Album);
            Assert.Equal("https://music.example/one-more-time", song.Link);
            Assert.Equal("https://art.example/200x200bb.jpg", song.ImageUrl);
        }

        [Fact]
        public async Task AStoreThatCannotBeReachedGivesNull()
        {
            // Every request is answered with 503, so the search must return null.
            TestEnvironment.Server.Reset(r => Response.Code(503));
            Assert.Null(await new ItunesMusicService().SearchTracks("anything"));

            string url = Environment.GetEnvironmentVariable("PRINOZA_MUSIC_STORE_URL");
            // The store is pointed at a loopback address where the connection is expected to fail.
            // The finally block restores the previous value because later tests read the same
            // variable.
            Environment.SetEnvironmentVariable("PRINOZA_MUSIC_STORE_URL", "http://127.0.0.1:9/");
            try
            {
                Assert.Null(await new ItunesMusicService().SearchTracks("anything"));
            }
            finally
            {
                Environment.SetEnvironmentVariable("PRINOZA_MUSIC_STORE_URL", url);
            }
        }
    }
}
