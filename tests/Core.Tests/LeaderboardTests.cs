/*
 * Checks the leaderboard cache and the leaderboard repository. The cache keeps one best local
 * score per sheet and difficulty and splices it into a board fetched from the server. It drops
 * that score once the server already holds as much. The repository test posts a score through the
 * local listener and then reads the board back. The cache tests start by clearing storage so that
 * state saved by an earlier test cannot change the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using PrinoZa.Entities;
using PrinoZa.Repository;
using Xunit;
using Response = Core.Tests.TestServer.Response;

namespace Core.Tests
{
    public class LeaderboardTests
    {
        /// <summary>
        /// Builds a board in the given order and names the entry at index i "P" plus i. For
        /// example, Board(300, 200, 100) gives P0 with 300, P1 with 200 and P2 with 100.
        /// </summary>
        private static List<LeaderboardEntry> Board(params int[] scores)
        {
            return scores.Select((score, i) => new LeaderboardEntry("P" + i, score)).ToList();
        }

        [Fact]
        public void OnlyABetterLocalScoreIsKept()
        {
            TestEnvironment.ClearStorage();
            var cache = new LeaderboardCache(new User());
            SheetDescription sheet = Repositories.Description("X");

            // The first score for a sheet and difficulty is taken, and a lower or equal one after
            // it is refused. Difficulties are keyed apart, so Hard with only 100 is still added.
            Assert.True(cache.TryAdd(new UserScore(sheet, Difficulty.Easy, 500)));
            Assert.False(cache.TryAdd(new UserScore(sheet, Difficulty.Easy, 400)));
            Assert.False(cache.TryAdd(new UserScore(sheet, Difficulty.Easy, 500)));
            Assert.True(cache.TryAdd(new UserScore(sheet, Difficulty.Hard, 100)));
            // A higher score replaces the kept 500, as the lookup through GetKey on the next line
            // shows.
            Assert.True(cache.TryAdd(new UserScore(sheet, Difficulty.Easy, 600)));
            Assert.Equal(600, cache.UserScores[cache.GetKey(sheet, Difficulty.Easy)].Score);
        }

        [Fact]
        public void TheLocalBestIsMergedIntoTheServersBoard()
        {
            TestEnvironment.ClearStorage();
            var user = new User();
            var cache = new LeaderboardCache(user);
            SheetDescription sheet = Repositories.Description("X");
            cache.TryAdd(new UserScore(sheet, Difficulty.Easy, 250));

            // not on the board yet: inserted by score
            List<LeaderboardEntry> board = Board(300, 200, 100);
            // The board is 300, 200, 100, the local best is 250 and the player has no entry yet.
            // The new entry lands between 300 and 200 at index 1, and TryGet returns true because
            // the board changed.
            Assert.True(cache.TryGet(sheet, Difficulty.Easy, board));
            Assert.Equal(new[] { 300, 250, 200, 100 }, board.Select(e => e.Score));
            Assert.Equal(user.Name, board[1].UserName);

            // on the board with a lower score: moved up
            board = Board(300, 200, 100);
            // The player already holds 100 at index 2, so the local 250 replaces that entry
            // instead of adding one. The count stays three after re-sorting.
            board[2].UserName = user.Name;
            Assert.True(cache.TryGet(sheet, Difficulty.Easy, board));
            Assert.Equal(new[] { 300, 250, 200 }, board.Select(e => e.Score));

            // a full board keeps its length
            board = Board(Enumerable.Range(0, LeaderboardCache.MaxLength).Select(i => 1000 - i).ToArray());
            cache.TryAdd(new UserScore(sheet, Difficulty.Easy, 950));
            Assert.True(cache.TryGet(sheet, Difficulty.Easy, board));
            Assert.Equal(LeaderboardCache.MaxLength, board.Count);
            Assert.Equal(950, board.First(e => e.UserName == user.Name).Score);

            // the server already has as much: the local score is dropped
            board = Board(1000, 950);
            // The server already holds the player's 950, equal to the local best. TryGet returns
            // false and the cached score is removed, so it is not merged again.
            board[1].UserName = user.Name;
            Assert.False(cache.TryGet(sheet, Difficulty.Easy, board));
            Assert.False(cache.UserScores.ContainsKey(cache.GetKey(sheet, Difficulty.Easy)));
        }

        [Theory]
        [InlineData(201, LeaderboardResult.NewHighscore, true)]
        [InlineData(200, LeaderboardResult.PreviousHighscore, false)]
        public async Task AStoredHighscoreShowsOnTheBoard(int status, LeaderboardResult result, bool shown)
        {
            CloudRepository repository = Repositories.New();
            SheetDescription sheet = Repositories.Description("X");
            // Scores of a sheet at a difficulty live at /scores/{id}/{difficulty as int}. The
            // handler answers POST there with the status under test and any other method with a
            // two-entry board.
            string path = "/scores/" + sheet.Id + "/" + (int)Difficulty.Medium;
            TestEnvironment.Server.Reset(Repositories.Server(Repositories.CheckIn(0), r =>
                r.Path != path ? null
                : r.Method == "POST" ? Response.Code(status)
                : Response.Json("[{\"UserName\":\"Best\",\"Score\":9000},{\"UserName\":\"Worst\",\"Score\":10}]")));

            // Status 201 maps to NewHighscore and 200 to PreviousHighscore. Only the new highscore
            // is expected in the board read back, and ranks must run 1 to n after the merge.
            Assert.Equal(result, await repository.LeaderboardRepository.AddHighscore(sheet, Difficulty.Medium, 4000));
            List<LeaderboardEntry> board = await repository.LeaderboardRepository.GetHighscores(sheet, Difficulty.Medium);

            Assert.Equal(shown, board.Any(e => e.UserName == repository.User.Name && e.Score == 4000));
            Assert.Equal(Enumerable.Range(1, board.Count), board.Select(e => e.Rank));
        }
    }
}
