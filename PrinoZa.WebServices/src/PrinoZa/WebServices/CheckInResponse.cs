/*
 * Plain data holder with settable properties for a nickname, coin count, product and sheet lists,
 * last daily bonus date, referral code and two flags.
 */
using System;
using System.Collections.Generic;

namespace PrinoZa.WebServices
{
    public class CheckInResponse
    {
        public string NickName { get; set; }

        public int Coins { get; set; }

        /// <summary>
        /// Both lists start null, since nothing here creates them.
        /// </summary>
        public List<string> Products { get; set; }

        public DateTime LastDailyBonusDate { get; set; }

        public List<Guid> Sheets { get; set; }

        public string ReferralCode { get; set; }

        public bool Referred { get; set; }

        public bool FacebookConnected { get; set; }
    }
}
