/*
 * Immutable record of one score for a sheet and difficulty. LeaderboardCache keys it by sheet id
 * plus difficulty and compares Score to keep the best.
 */
using PrinoZa.Entities;

namespace PrinoZa.Repository
{
    public class UserScore
    {
        public SheetDescription SheetDescription { get; private set; }
        public Difficulty Difficulty { get; private set; }
        public int Score { get; private set; }

        public UserScore(SheetDescription sheetDescription, Difficulty difficulty, int score)
        {
            this.SheetDescription = sheetDescription;
            this.Difficulty = difficulty;
            this.Score = score;
        }
    }
}
