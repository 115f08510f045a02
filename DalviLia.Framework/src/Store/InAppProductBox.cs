/*
 * Serializable box form of an InAppProduct that stores the id, texts, receipt and three flags.
 * Read and Write call the base first and then handle the fields in the same order. That order is
 * the stored format, so changing one method without the other breaks existing data.
 */
using System.IO;

using DalviLia.Framework.IO;

namespace DalviLia.Framework.Store
{
    public class InAppProductBox : FullBox
    {
        public string ProductId { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string Receipt { get; set; }

        public bool Consumable { get; set; }

        public bool Purchased { get; set; }

        public bool Fulfilled { get; set; }

        /// <summary>
        /// The type tag is the four characters "prod" converted by Utils.ToUInt32.
        /// </summary>
        public InAppProductBox()
            : base(Utils.ToUInt32("prod"), 0)
        {
        }

        protected override void Read(Stream input)
        {
            base.Read(input);

            ProductId = input.ReadString();
            Name = input.ReadString();
            Description = input.ReadString();
            Receipt = input.ReadString();
            Consumable = input.ReadBoolean();
            Purchased = input.ReadBoolean();
            Fulfilled = input.ReadBoolean();
        }

        protected override void Write(Stream output)
        {
            base.Write(output);

            output.WriteString(ProductId);
            output.WriteString(Name);
            output.WriteString(Description);
            output.WriteString(Receipt);
            output.WriteBoolean(Consumable);
            output.WriteBoolean(Purchased);
            output.WriteBoolean(Fulfilled);
        }
    }
}
