/*
 * Holds the starting coin balance, sheet costs, bonus amounts and referral figures as nine
 * integers, and converts them to and from a MonetizationSettingsBox so they can be stored as a
 * Box. Load and Save copy the same nine fields in opposite directions, so Load(Save()) returns an
 * object with equal values.
 */
namespace PrinoZa.WebServices
{
    using DalviLia.Framework.IO;

    using PrinoZa.Entities.Save;

    public class PurchaseSettings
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

        /// <summary>
        /// These defaults apply only to objects created directly. Load also runs this constructor
        /// through its object initializer, but it then overwrites all nine values from the box, so
        /// none of these numbers survive a Load.
        /// </summary>
        public PurchaseSettings()
        {
            StartingCoins = 30;
            NormalSheetCost = 10;
            PremiumSheetCost = 20;
            FacebookBonus = 25;
            TwitterBonus = 25;
            DailyBonus = 25;
            ReferralCount = 5;
            ReferralInviterBonus = 0;
            ReferralInvitedBonus = 0;
        }

        public static PurchaseSettings Load(Box box)
        {
            // The box must be a MonetizationSettingsBox. For any other Box, or a null box, the
            // as-cast yields null and the first field read below throws NullReferenceException.
            var monetizationSettingsBox = box as MonetizationSettingsBox;

            return new PurchaseSettings
                       {
                           StartingCoins = monetizationSettingsBox.StartingCoins,
                           NormalSheetCost = monetizationSettingsBox.NormalSheetCost,
                           PremiumSheetCost = monetizationSettingsBox.PremiumSheetCost,
                           FacebookBonus = monetizationSettingsBox.FacebookBonus,
                           TwitterBonus = monetizationSettingsBox.TwitterBonus,
                           DailyBonus = monetizationSettingsBox.DailyBonus,
                           ReferralCount = monetizationSettingsBox.ReferralCount,
                           ReferralInviterBonus = monetizationSettingsBox.ReferralInviterBonus,
                           ReferralInvitedBonus = monetizationSettingsBox.ReferralInvitedBonus
                       };
        }

        public Box Save()
        {
            // Every field is written, including the zero referral bonuses, so loading a saved box
            // never falls back to the constructor defaults.
            return new MonetizationSettingsBox
                       {
                           StartingCoins = this.StartingCoins,
                           NormalSheetCost = this.NormalSheetCost,
                           PremiumSheetCost = this.PremiumSheetCost,
                           FacebookBonus = this.FacebookBonus,
                           TwitterBonus = this.TwitterBonus,
                           DailyBonus = this.DailyBonus,
                           ReferralCount = this.ReferralCount,
                           ReferralInviterBonus = this.ReferralInviterBonus,
                           ReferralInvitedBonus = this.ReferralInvitedBonus
                       };
        }
    }
}
