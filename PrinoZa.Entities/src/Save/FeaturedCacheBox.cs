/*
 * Stores a single timestamp in a version-0 box, written and read with the framework's DateTime
 * stream helpers, with nothing else after the base box data.
 */
using System;
using System.IO;
using DalviLia.Framework.IO;

namespace PrinoZa.Save
{
    public class FeaturedCacheBox : FullBox
    {
        public DateTime TimeStamp { get; set; }

        public FeaturedCacheBox()
            : base(Utils.ToUInt32("ftch"), 0)
        {
        }

        protected override void Read(Stream input)
        {
            base.Read(input);

            TimeStamp = input.ReadDateTime();
        }

        protected override void Write(Stream output)
        {
            base.Write(output);

            output.WriteDateTime(TimeStamp);
        }
    }
}
