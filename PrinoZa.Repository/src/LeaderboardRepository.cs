/*
 * Sends scores to the cloud and reads leaderboards back, merging in the user's cached personal
 * bests. AddHighscore feeds the single LeaderboardCache created for the given user, and
 * GetHighscores reads from it. A null list from the server comes back as null without touching the
 * cache.
 */
#region using

using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using PrinoZa.Entities;

#endregion

namespace PrinoZa.Repository
{
    public class LeaderboardRepository
    {
        public CloudRepository CloudRepository { get; private set; }
        public LeaderboardCache LeaderboardCache { get; private set; }

        public LeaderboardRepository(CloudRepository cloudRepository, User user)
        {
            this.CloudRepository = cloudRepository;
            this.LeaderboardCache = new LeaderboardCache(user);
        }

        public async Task<LeaderboardResult> AddHighscore(SheetDescription sheetDescription, Difficulty difficulty, int score)
        {
            if (!await this.CloudRepository.AssertUserCreated())
                return LeaderboardResult.ConnectionFailed;

            LeaderboardResult result = await this.CloudRepository.CloudInterface.AddScore(sheetDescription.Id, (int)difficulty, score);

            // Only results the server reports as NewHighscore reach the cache, and TryAdd still
            // keeps the higher of the old and new score.
            if (result == LeaderboardResult.NewHighscore)
                this.LeaderboardCache.TryAdd(new UserScore(sheetDescription, difficulty, score));

            return result;
        }

        public async Task<List<LeaderboardEntry>> GetHighscores(SheetDescription sheetDescription, Difficulty difficulty)
        {
            List<LeaderboardEntry> scores = await this.CloudRepository.CloudInterface.GetScores(sheetDescription.Id, (int)difficulty);

            if (scores != null)
            {
                this.LeaderboardCache.TryGet(sheetDescription, difficulty, scores);

                // Ranks are set after the merge, so an inserted local score shifts entries below
                // it. For example, inserting at index 2 gives it rank 3.
                for (int i = 0; i < scores.Count; i++)
                    scores[i].Rank = i + 1;

                return scores;
            }
            else
                return null;
        }
    }
}
