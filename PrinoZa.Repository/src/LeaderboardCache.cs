#region using

using System;
using System.Collections.Generic;
using System.Linq;
using PrinoZa.Entities;

#endregion

namespace PrinoZa.Repository
{
    /// <summary>
    /// For each header we cache the current user's personal best score
    /// All these keys can later be used to
    /// 1. Highlight personal best scores in the leaderboard
    /// 2. See what level is not yet completed
    /// 3. Make the leaderboard load faster by immediately getting the leaderboard, joining it with the user's local score and then sending a request upstream for the renewed leaderboard
    /// </summary>
    public class LeaderboardCache
    {
        public const int MaxLength = 100;

        public Dictionary<string, UserScore> UserScores { get; private set; }
        public User User { get; private set; }

        public LeaderboardCache(User user)
        {
            User = user;
            UserScores = new Dictionary<string, UserScore>();
        }

        /// <summary>
        /// Adds a user score
        /// </summary>
        /// <param name="userScore"></param>
        /// <returns>True if the userScore was added, false if a higher local score first was found</returns>
        public bool TryAdd(UserScore userScore)
        {
            // The key is the sheet Id followed by the difficulty number with no separator, so Id 1
            // with difficulty 12 and Id 11 with difficulty 2 both give "112".
            string key = this.GetKey(userScore.SheetDescription, userScore.Difficulty);

            UserScore localUserScore;
            // Only a strictly higher score replaces the cached one; an equal score leaves the
            // existing entry and returns false.
            if (!this.UserScores.TryGetValue(key, out localUserScore) || localUserScore.Score < userScore.Score)
            {
                this.UserScores[key] = userScore;
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Provides the current leaderboard combined with the best local score
        /// </summary>
        /// <param name="sheetDescription"></param>
        /// <param name="difficulty"></param>
        /// <param name="scores">The updated scores including the current user, and removed based on the MaxLength constant</param>
        /// <returns>True if the current leaderboard was updated (new score or a better score)</returns>
        public bool TryGet(SheetDescription sheetDescription, Difficulty difficulty, List<LeaderboardEntry> scores)
        {
            string key = GetKey(sheetDescription, difficulty);

            UserScore localUserScore;
            // A local score exists so we need to join the scores and re-sort them
            if (this.UserScores.TryGetValue(key, out localUserScore))
            {
                // First find if the current user has already got a score on the server side
                LeaderboardEntry currentUserRecord = null;

                int originalIndex = 0;
                // The lookup matches on UserName, but inserted entries carry User.Name, so the two
                // fields must hold the same value for a later call to find them.
                for (int i = 0; i < scores.Count; i++)
                {
                    if (scores[i].UserName == this.User.UserName)
                    {
                        currentUserRecord = scores[i];
                        originalIndex = i;
                        break;
                    }
                }

                // The user was not found in the scores so we add them to the end or we insert them between the others
                if (currentUserRecord == null)
                {
                    // The first entry with a lower score marks the slot, so the local score lands
                    // after any equal scores already listed.
                    int insertIndex = scores.FindIndex(entry => entry.Score < localUserScore.Score);
                    if (insertIndex >= 0)
                    {
                        scores.Insert(insertIndex, new LeaderboardEntry(this.User.Name, localUserScore.Score));

                        // Inserting into a full list of 100 makes 101, so the lowest entry is
                        // dropped to keep MaxLength.
                        if (scores.Count > MaxLength)
                            scores.RemoveAt(scores.Count - 1);

                        return true;
                    }
                    else if (scores.Count < MaxLength)
                    {
                        scores.Add(new LeaderboardEntry(this.User.Name, localUserScore.Score));
                        return true;
                    }
                    else
                        return false;
                }
                // The user has already a score so we check whether it's better than the server side score
                else
                {
                    // The local score is not the personal best so we should remove it from cache, we don't need to update
                    if (currentUserRecord.Score >= localUserScore.Score)
                    {
                        this.UserScores.Remove(key);
                        return false;
                    }
                    // The local score is better so we re-insert the score
                    else
                    {
                        // The server entry is removed first so the search below does not stop on
                        // the user's own old, lower score.
                        scores.RemoveAt(originalIndex);

                        int newIndex = scores.FindIndex(entry => entry.Score < localUserScore.Score);
                        if (newIndex >= 0)
                        {
                            scores.Insert(newIndex, new LeaderboardEntry(this.User.Name, localUserScore.Score));

                            if (scores.Count > MaxLength)
                                scores.RemoveAt(scores.Count - 1);

                            return true;
                        }
                        else if (scores.Count < MaxLength)
                        {
                            scores.Add(new LeaderboardEntry(this.User.Name, localUserScore.Score));
                            return true;
                        }
                    }
                }
            }
            else
                return false;

            throw new Exception("Valamit elrontottam");
        }

        public string GetKey(SheetDescription sheetDescription, Difficulty difficulty)
        {
            return String.Format("{0}{1}", sheetDescription.Id.ToString(), ((int)difficulty));
        }
    }
}
