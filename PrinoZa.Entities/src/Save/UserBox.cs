/*
 * Saves the local user's identity, name, agreement value and several progress and social flags as
 * a box created with version 3. Read handles older versions by reading only the fields each
 * version had, and Write always stores the full version-3 layout.
 */
using System;
using System.IO;
using DalviLia.Framework.IO;

namespace PrinoZa.Save
{
    public class UserBox : FullBox
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public int AgreementAccepted { get; set; }
        public bool Created { get; set; }
        public bool GameRated { get; set; }
        public bool CreatorTutorialWatched { get; set; }
        public DateTime MessageReadTime { get; set; }
        public bool PlayTutorialCompleted { get; set; }
        public bool FacebookConnected { get; set; }
        public bool FacebookConnectAsked { get; set; }
        
        public UserBox()
            : base(Utils.ToUInt32("user"), 3)
        {
        }

        protected override void Read(Stream input)
        {
            base.Read(input);
            Id = input.ReadGuid();
            Name = input.ReadString();
            AgreementAccepted = input.ReadInt32();
            Created = input.ReadBoolean();
            GameRated = input.ReadBoolean();
            CreatorTutorialWatched = input.ReadBoolean();
            // MessageReadTime exists from version 1 on; older data gets DateTime.MinValue.
            MessageReadTime = Version < 1 ? DateTime.MinValue : input.ReadDateTime();
            // Before version 2, the short-circuit in the || skips the read and the tutorial counts
            // as completed.
            PlayTutorialCompleted = Version < 2 || input.ReadBoolean();
            // The Facebook flags are read only for version 3 or later, since && skips ReadBoolean
            // otherwise, and they default to false.
            FacebookConnected = Version >= 3 && input.ReadBoolean();
            FacebookConnectAsked = Version >= 3 && input.ReadBoolean();
        }

        protected override void Write(Stream output)
        {
            base.Write(output);
            output.WriteGuid(Id);
            output.WriteString(Name);
            output.WriteInt32(AgreementAccepted);
            output.WriteBoolean(Created);
            output.WriteBoolean(GameRated);
            output.WriteBoolean(CreatorTutorialWatched);
            output.WriteDateTime(MessageReadTime);
            output.WriteBoolean(PlayTutorialCompleted);
            output.WriteBoolean(FacebookConnected);
            output.WriteBoolean(FacebookConnectAsked);
        }
    }
}
