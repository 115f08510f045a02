/*
 * Declares a box type with version 0 that has no fields or Read and Write overrides of its own.
 */
using PrinoZa.Entities;
using DalviLia.Framework;
using DalviLia.Framework.IO;

namespace PrinoZa.Save
{
    public class SheetBox : FullBox
    {
        public SheetBox() : base(Utils.ToUInt32("shit"), 0)
        {
        }
    }
}
