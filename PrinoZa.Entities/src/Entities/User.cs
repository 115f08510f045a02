/*
 * Keeps the local player's profile and persists it as a UserBox in the local storage file named by
 * FileName. The constructor loads that file, or on any failure builds a fresh profile and saves
 * it. Only then does it hook NameChanged to Save, so renames are written at once while other
 * setters need an explicit Save.
 */
using System;
using System.IO;

using DalviLia.Framework.Storage;
using DalviLia.Framework.IO;
using DalviLia.Framework.Forms;

using PrinoZa.Save;

namespace PrinoZa.Entities
{
    public class User : INotifyPropertyChanged
    {
        public const string FileName = "user.sad";

        #region Properties
        public Guid Id { get; set; }

        /// <summary>
        /// Alias of Name; it goes through Name's setter, so the same events fire.
        /// </summary>
        public string UserName { get { return Name; } set { Name = value; } }

        string name;
        public string Name 
        {
            get { return name; }
            set
            {
                // Equal values raise nothing; a change raises NameChanged with the old name, then
                // PropertyChanged, after the field already holds the new value.
                if (name != value)
                {
                    string oldName = name;
                    name = value;

                    if (NameChanged != null)
                    {
                        NameChanged(this, new UserChangedEventArgs(oldName));
                    }

                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, EventArgs.Empty);
                    }
                }
            }
        }
        
		public int AgreementAccepted { get; set; } // Version of agreement accepted

        public bool Created { get; set; }

        public bool GameRated { get; set; }

        public bool CreatorTutorialWatched { get; set; }

        public bool PlayTutorialCompleted { get; set; }

        /// <summary>
        /// Second alias of Id, sharing the same Guid.
        /// </summary>
        public Guid RowKey { get { return Id; } set { Id = value; } }

        public DateTime MessageReadTime { get; set; }

        bool facebookConnected;
        public bool FacebookConnected
        {
            get { return facebookConnected; }
            set
            {
                if (facebookConnected != value)
                {
                    facebookConnected = value;

                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        public bool FacebookConnectAsked { get; set; }

        #endregion

        #region Events

        public event EventHandler<UserChangedEventArgs> NameChanged;

        public event EventHandler PropertyChanged;

        #endregion 

        #region Constructor

        public User()
        {
            if (!Load())
            {
                New();
            }

            // Subscribed after Load, so the name set during the first load does not write the file
            // straight back.
            NameChanged += new EventHandler<UserChangedEventArgs>(User_NameChanged);
        }

        void User_NameChanged(object sender, UserChangedEventArgs e)
        {
            Save();
        }

        #endregion

        #region Public

        public void New()
        {
            Id = Guid.NewGuid();
            // Sets the field, not the property, so no NameChanged fires; the name is "Player" plus
            // the Guid's first eight hex digits, e.g. Player1a2b3c4d.
            name = "Player" + Id.ToString().Substring(0, 8);
			AgreementAccepted = 0;
            Created = false;
            GameRated = false;
            CreatorTutorialWatched = false;
            PlayTutorialCompleted = false;
            MessageReadTime = DateTime.MinValue;
            // Goes through the setter, so PropertyChanged fires here if the flag was true.
            FacebookConnected = false;
            FacebookConnectAsked = false;


            // The new profile is written before listeners are told.
            Save();

            if (PropertyChanged != null)
            {
                PropertyChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Returns false on any exception; a missing file, or a box that isn't a UserBox, fails at
        /// the read or at box.Id, before any property is set.
        /// </summary>
        public bool Load()
        {
            try
            {
                UserBox box;
                using (Stream f = Storage.GetStorage(StorageType.Local).OpenFile(FileName))
                {
                    box = Box.ReadBox(f) as UserBox;
                }

                Id = box.Id;
                // Through the setter: after construction, a different stored name raises
                // NameChanged and so saves again.
                Name = box.Name;
				AgreementAccepted = box.AgreementAccepted;
                Created = box.Created;
                GameRated = box.GameRated;
                CreatorTutorialWatched = box.CreatorTutorialWatched;
                PlayTutorialCompleted = box.PlayTutorialCompleted;
                MessageReadTime = box.MessageReadTime;
                FacebookConnected = box.FacebookConnected;
                FacebookConnectAsked = box.FacebookConnectAsked;

                if (PropertyChanged != null)
                {
                    PropertyChanged(this, EventArgs.Empty);
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Writes the same ten fields that Load reads back, so a field added to one must be added
        /// to the other.
        /// </summary>
        public void Save()
        {
            UserBox box = new UserBox();
            box.Id = Id;
            box.Name = Name;
			box.AgreementAccepted = AgreementAccepted;
            box.Created = Created;
            box.GameRated = GameRated;
            box.CreatorTutorialWatched = CreatorTutorialWatched;
            box.PlayTutorialCompleted = PlayTutorialCompleted;
            box.MessageReadTime = MessageReadTime;
            box.FacebookConnected = FacebookConnected;
            box.FacebookConnectAsked = FacebookConnectAsked;

            using (Stream f = Storage.GetStorage(StorageType.Local).CreateFile(FileName))
            {
                box.WriteBox(f);
            }
        }

        #endregion
    }
}
