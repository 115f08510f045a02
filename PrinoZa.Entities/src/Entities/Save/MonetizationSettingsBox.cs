/*
 * Stores coin economy settings (starting coins, sheet costs, social and daily bonuses, and
 * referral rewards) as a box created with format version 1. Read and Write handle every value as a
 * 32-bit integer in one fixed order, and the two must stay in step.
 */
using System.IO;
using DalviLia.Framework.IO;

namespace PrinoZa.Entities.Save
{
    public class MonetizationSettingsBox : FullBox
    {
        public int StartingCoins { get; set; }
        public int NormalSheetCost { get; set; }
        public int PremiumSheetCost { get; set; }
        public int FacebookBonus { get; set; }
        public int TwitterBonus { get; set; }
        public int DailyBonus { get; set; }
        public int ReferralCount { get; set; }
        public int ReferralInviterBonus { get; set; }
        public int ReferralInvitedBonus { get; set; }

        public MonetizationSettingsBox()
            : base(Utils.ToUInt32("mset"), 1)
        {
        }

        protected override void Read(Stream input)
        {
            base.Read(input);

            StartingCoins = input.ReadInt32();
            NormalSheetCost = input.ReadInt32();
            PremiumSheetCost = input.ReadInt32();
            FacebookBonus = input.ReadInt32();
            TwitterBonus = input.ReadInt32();
            DailyBonus = input.ReadInt32();
            // Version-0 data ends after DailyBonus; the three referral values are read only for a
            // higher version and otherwise keep their current values, which are zero on a new
            // instance.
            if (Version > 0)
            {
                ReferralCount = input.ReadInt32();
                ReferralInviterBonus = input.ReadInt32();
                ReferralInvitedBonus = input.ReadInt32();
            }
        }

        protected override void Write(Stream output)
        {
            base.Write(output);

            output.WriteInt32(StartingCoins);
            output.WriteInt32(NormalSheetCost);
            output.WriteInt32(PremiumSheetCost);
            output.WriteInt32(FacebookBonus);
            output.WriteInt32(TwitterBonus);
            output.WriteInt32(DailyBonus);
            // The referral values are always written, matching the layout Read expects when
            // Version is above 0.
            output.WriteInt32(ReferralCount);
            output.WriteInt32(ReferralInviterBonus);
            output.WriteInt32(ReferralInvitedBonus);
        }
    }
}
