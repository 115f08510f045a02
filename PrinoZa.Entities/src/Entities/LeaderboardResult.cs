/*
 * Leaderboard states: unavailable, connecting, connection failed, or the highscore outcome.
 */
namespace PrinoZa.Entities
{
    public enum LeaderboardResult
    {
		NotAvailable,
        Connecting,
        ConnectionFailed,
        NewHighscore,
        PreviousHighscore
    }
}
