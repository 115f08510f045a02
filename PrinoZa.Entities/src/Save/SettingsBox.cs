/*
 * Persists two user options, the accelerometer and notification switches, as two booleans in a
 * version-0 box.
 */
using System.IO;
using DalviLia.Framework.IO;

namespace PrinoZa.Save
{
    public class SettingsBox : FullBox
    {
        public bool Accelerometer { get; set; }
        public bool Notification { get; set; }

        public SettingsBox()
            : base(Utils.ToUInt32("opts"), 0)
        {
        }

        protected override void Read(Stream input)
        {
            base.Read(input);

            // Read takes the flags in the order Write stores them; swapping either side would
            // exchange the two settings.
            Accelerometer = input.ReadBoolean();
            Notification = input.ReadBoolean();
        }

        protected override void Write(Stream output)
        {
            base.Write(output);

            output.WriteBoolean(Accelerometer);
            output.WriteBoolean(Notification);
        }
    }
}
