/*
 * Holds one leaderboard row: a user name and score set by the constructor, and a Rank assigned
 * separately, with a PropertyChanged event declared for the framework interface.
 */
using DalviLia.Framework.Forms;
using System;

namespace PrinoZa.Entities
{
    public class LeaderboardEntry : INotifyPropertyChanged
    {
        public string UserName { get; set; }
        public int Score { get; set; }
        public int Rank { get; set; }

        public LeaderboardEntry(string userName, int score)
        {
            UserName = userName;
            Score = score;
        }

        public event EventHandler PropertyChanged;
    }
}
