/*
 * Saves and restores a player's coin balance, last bonus time and referral data as a box created
 * with format version 1.
 */
using System;
using System.IO;
using DalviLia.Framework.IO;

namespace PrinoZa.Entities.Save
{
    public class MonetizationBox : FullBox
    {
        public int Coins { get; set; }
        public DateTime LastBonusTime { get; set; }
        public string ReferralCode { get; set; }
        public bool Referred { get; set; }

        public MonetizationBox()
            : base(Utils.ToUInt32("penz"), 1)
        {
        }

        protected override void Read(Stream input)
        {
            base.Read(input);

            Coins = input.ReadInt32();
            LastBonusTime = input.ReadDateTime();
            // Referral fields are read only when Version is above 0, so older data leaves
            // ReferralCode and Referred at their current values (null and false on a new
            // instance).
            if (Version > 0)
            {
                ReferralCode = input.ReadString();
                Referred = input.ReadBoolean();
            }
        }

        protected override void Write(Stream output)
        {
            base.Write(output);

            // Every field is written unconditionally, in the order Read consumes them when Version
            // is above 0.
            output.WriteInt32(Coins);
            output.WriteDateTime(LastBonusTime);
            output.WriteString(ReferralCode);
            output.WriteBoolean(Referred);
        }
    }
}
