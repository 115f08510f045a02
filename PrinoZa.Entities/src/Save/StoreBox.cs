/*
 * Stores a single timestamp in a version-0 box under its own box type, with the same payload
 * layout as FeaturedCacheBox.
 */
using System;
using System.IO;
using DalviLia.Framework.IO;

namespace PrinoZa.Save
{
    public class StoreBox : FullBox
    {
        public DateTime TimeStamp { get; set; }

        public StoreBox()
            : base(Utils.ToUInt32("stor"), 0)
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
