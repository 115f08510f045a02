/*
 * Pairs a Guid with a float match power in a version-0 box.
 */
using System;
using System.IO;
using DalviLia.Framework.IO;

namespace PrinoZa.Save
{
    public class MatchBox : FullBox
    {
        public Guid Id { get; set; }
        public float MatchPower { get; set; }

        public MatchBox()
            : base(Utils.ToUInt32("mtch"), 0)
        {
        }

        /// <summary>
        /// Chains to the parameterless constructor so the box type and version are set before the
        /// values are assigned.
        /// </summary>
        public MatchBox(Guid id, float matchPower)
            : this()
        {
            Id = id;
            MatchPower = matchPower;
        }

        protected override void Read(Stream input)
        {
            base.Read(input);

            // Reads back exactly the Guid and float that Write stores, in the same order.
            Id = input.ReadGuid();
            MatchPower = input.ReadSingle();
        }

        protected override void Write(Stream output)
        {
            base.Write(output);

            output.WriteGuid(Id);
            output.WriteSingle(MatchPower);
        }
    }
}
