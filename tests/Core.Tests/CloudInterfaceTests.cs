/*
 * Checks CloudInterface against the shared TestEnvironment.Server: each test sets a handler, makes
 * one call, then inspects the recorded request and what the call returned. xUnit builds the class
 * anew for each test, so every test gets emptied storage, a fresh User and a CloudInterface on
 * that user. Handlers return null for paths they do not answer. The status-code tests show how
 * each call turns a code into a result value, an exception, the UpdateRequired event or null.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using PrinoZa.Entities;
using PrinoZa.WebServices;
using Xunit;
using Response = Core.Tests.TestServer.Response;

namespace Core.Tests
{
    /// <summary>
    /// CloudInterface against a local listener standing for the server: what it sends and how it
    /// reads the answers.
    /// </summary>
    public class CloudInterfaceTests
    {
        private readonly User user;
        private readonly CloudInterface cloud;

        public CloudInterfaceTests()
        {
            TestEnvironment.ClearStorage();
            user = new User();
            cloud = new CloudInterface(user);
        }

        [Fact]
        public async Task GetSendsAQueryAndReadsTheJsonReply()
        {
            Guid songId = Guid.NewGuid();
            TestEnvironment.Server.Reset(r => r.Path == "/songs"
                ? Response.Json("{\"Date\":\"2024-03-06T10:00:00Z\",\"Page\":2,\"NextPage\":3,\"TotalPages\":5,\"Songs\":[{\"RowKey\":\"" + songId +
                                "\",\"Artist\":\"Daft Punk\",\"Title\":\"One More Time\",\"Duration\":\"PT5M20S\",\"ArtistMetaphone\":\"TFTPNK\",\"LowQuality\":true}]}")
                : null);

            // The date has a time of 14:30, but the assertion below expects lastUpdate to be
            // "2024-03-05T", with no time after the T.
            SongPage page = await cloud.GetAllSongsAsync(new DateTime(2024, 3, 5, 14, 30, 0), 2);

            TestServer.Request request = Assert.Single(TestEnvironment.Server.RequestsTo("GET", "/songs"));
            Assert.Equal("2024-03-05T", request.Query["lastUpdate"]);
            Assert.Equal("2", request.Query["page"]);
            // The random key must come first in the query, and its value must parse as a Guid.
            Assert.Equal("random", request.Query.GetKey(0));
            Assert.True(Guid.TryParse(request.Query["random"], out _));
            // The user's id and the API version are sent as headers.
            Assert.Equal(user.Id.ToString(), request.Headers["userId"]);
            Assert.Equal("4.1", request.Headers["apiversion"]);

            Assert.Equal(3, page.NextPage);
            Assert.Equal(5, page.TotalPages);
            SongBase song = Assert.Single(page.Songs);
            Assert.Equal(songId, song.Id);
            Assert.Equal("Daft Punk", song.Artist);
            // "PT5M20S" is 5 min 20 s, that is 320 s.
            Assert.Equal(TimeSpan.FromSeconds(320), song.Duration);
            Assert.Equal("TFTPNK", song.ArtistMetaphone);
            Assert.True(song.LowQuality);
        }

        [Fact]
        public async Task PostSendsAFormInTheInvariantCulture()
        {
            Guid sheetId = Guid.NewGuid();
            // Every request gets 201.
            TestEnvironment.Server.Reset(r => Response.Code(201));
            CultureInfo culture = CultureInfo.CurrentCulture;
            // German formats 0.5 as "0,5"; running the call under de-DE shows the form is written
            // in the invariant culture. The finally block restores the culture for later code on
            // this thread.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            bool created;
            try
            {
                created = await cloud.CreatePlay(sheetId, 1234, 56, 0.5, 0.25, TimeSpan.FromMilliseconds(150), Difficulty.Beginner);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }

            Assert.True(created);
            TestServer.Request request = Assert.Single(TestEnvironment.Server.RequestsTo("POST", "/sheets/" + sheetId + "/plays"));
            Assert.Equal("1234", request.Form["score"]);
            Assert.Equal("56", request.Form["longestCombo"]);
            Assert.Equal("0.5", request.Form["percentOfNotesHit"]);
            Assert.Equal("0.25", request.Form["percentCompleted"]);
            // The TimeSpan's invariant form: 150 ms is 00:00:00.1500000.
            Assert.Equal("00:00:00.1500000", request.Form["delay"]);
            // the server counts difficulties from one
            Assert.Equal("1", request.Form["difficulty"]);
            // The values go in the form body, not the query string.
            Assert.Null(request.Query["score"]);
        }

        [Fact]
        public async Task Status403AsksForAnUpdate()
        {
            TestEnvironment.Server.Reset(r => Response.Code(403));
            int raised = 0;
            cloud.UpdateRequired += (sender, args) => raised++;

            // A 403 gives null, raises UpdateRequired exactly once and clears UpToDate.
            Assert.Null(await cloud.GetPurchaseSettings());

            Assert.Equal(1, raised);
            Assert.False(cloud.UpToDate);
        }

        [Fact]
        public async Task StatusCodesBecomeTheirExceptions()
        {
            // Paths under /users get 409, all others 400, so one code, 400, must become a
            // different exception for each call below.
            TestEnvironment.Server.Reset(r => Response.Code(r.Path.StartsWith("/users") ? 409 : 400));

            await Assert.ThrowsAsync<UsernameTakenException>(() => cloud.UpdateUser("Taken"));
            await Assert.ThrowsAsync<NotEnoughCoinsException>(() => cloud.GetBinarySheetUsingRawAsync(Guid.NewGuid(), false));
            await Assert.ThrowsAsync<TransactionRejecedException>(() => cloud.CreateTransactionAsync("coins100", "none", "Google Play"));

            TestEnvironment.Server.Reset(r => Response.Code(400));
            // With 400 on /users too, UpdateUser throws ArgumentException instead of
            // UsernameTakenException; the name is sent in the PUT form.
            await Assert.ThrowsAsync<ArgumentException>(() => cloud.UpdateUser("Invalid"));
            Assert.Equal("Invalid", TestEnvironment.Server.RequestsTo("PUT", "/users/" + user.Id)[0].Form["username"]);
        }

        [Theory]
        [InlineData(200, ReferralResult.Ok)]
        [InlineData(400, ReferralResult.Invalid)]
        [InlineData(404, ReferralResult.NotFound)]
        [InlineData(500, ReferralResult.ConnectionFailed)]
        public async Task ReferralAnswersAreSorted(int status, ReferralResult expected)
        {
            // Any other path gets null; the theory maps 200, 400, 404 and 500 to four results.
            TestEnvironment.Server.Reset(r => r.Path == "/referral/ABC123" ? Response.Code(status) : null);

            Assert.Equal(expected, await cloud.MakeReferral("ABC123"));
        }

        [Theory]
        [InlineData(201, LeaderboardResult.NewHighscore)]
        [InlineData(200, LeaderboardResult.PreviousHighscore)]
        [InlineData(500, LeaderboardResult.ConnectionFailed)]
        public async Task ScoreAnswersAreSorted(int status, LeaderboardResult expected)
        {
            Guid sheetId = Guid.NewGuid();
            // The 2 passed to AddScore appears as the path's last segment; 201 and 200 tell a new
            // highscore from an older one.
            TestEnvironment.Server.Reset(r => r.Path == "/scores/" + sheetId + "/2" ? Response.Code(status) : null);

            Assert.Equal(expected, await cloud.AddScore(sheetId, 2, 5000));
            // The score goes in the form, as the only request this test expects.
            Assert.Equal("5000", TestEnvironment.Server.Requests[0].Form["score"]);
        }

        [Theory]
        [InlineData(TopListType.Featured, "/recommendations/prinozateam")]
        [InlineData(TopListType.BestRated, "/recommendations/bestrated")]
        [InlineData(TopListType.MostPlayed, "/recommendations/mostplayed")]
        [InlineData(TopListType.Recent, "/recommendations/latest")]
        public async Task TopListsHaveTheirPaths(TopListType type, string path)
        {
            Guid sheetId = Guid.NewGuid();
            // A minimal sheet list: id, author, rating, and a song with just artist and title.
            TestEnvironment.Server.Reset(r => r.Path == path
                ? Response.Json("[{\"RowKey\":\"" + sheetId + "\",\"AuthorName\":\"Someone\",\"Rating\":3.5,\"SongBase\":{\"Artist\":\"A\",\"Title\":\"T\"}}]")
                : null);

            SheetDescription sheet = Assert.Single(await cloud.GetSheetTopListAsync(type));

            Assert.Equal(sheetId, sheet.Id);
            Assert.Equal("Someone", sheet.AuthorName);
            Assert.Equal(3.5f, sheet.Rating);
            Assert.Equal("T", sheet.SongBase.Title);
        }
    }
}
