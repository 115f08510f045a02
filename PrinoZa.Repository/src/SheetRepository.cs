/*
 * Keeps a local cache of sheet descriptions and sheet files in local storage. The descriptions are
 * loaded once on a background task, and listeners are told through PropertyChanged when the list
 * changes. Each description is stored as "<Id>.sheetdescription" and its sheet body as
 * "<Id>.sheet". Saving writes both files, and removal deletes both and marks the description
 * Remote. The async methods that touch SheetDescriptions first await AssertLoaded so the list
 * exists. When no local sheet can be loaded, AssertSheetLoaded asks CloudRepository for it
 * instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.IO;
using System.Threading.Tasks;
using DalviLia.Framework;
using DalviLia.Framework.IO;
using PrinoZa.Entities;
using PrinoZa.WebServices;
using PrinoZa.Save;
using DalviLia.Framework.Storage;
using DalviLia.Framework.Forms;

namespace PrinoZa.Repository
{
    public class SheetRepository : INotifyPropertyChanged
    {
        /// <summary>
        /// Holds the current or most recent load task, which concurrent AssertLoaded callers share;
        /// it is read and replaced only under lockObject.
        /// </summary>
        private Task assertAwaiter;

        public List<SheetDescription> SheetDescriptions { get; private set; }

        public CloudRepository CloudRepository { get; private set; }

        Storage storage = Storage.GetStorage(StorageType.Local);

        public event EventHandler PropertyChanged;

        public SheetRepository(CloudRepository cloudRepository)
        {
            this.CloudRepository = cloudRepository;
            // A change of the cloud user's name makes the repository rewrite author names and drop
            // uploaded local copies.
            this.CloudRepository.User.NameChanged += this.User_NameChanged;
        }

        async void User_NameChanged(object sender, UserChangedEventArgs eventArgs)
        {
            await this.AssertLoaded();

            // Iterates backwards because RemoveLocalSheet removes items from this same list. With
            // three items, removing index 2 leaves indices 0 and 1 still valid for the next steps.
            for (var i = this.SheetDescriptions.Count - 1; i >= 0; i--)
            {
                var sheetDescription = this.SheetDescriptions[i];

                // Sheets authored under the old name are renamed and persisted at once. Sheets
                // already under the current name that were uploaded lose their local copy.
                if (sheetDescription.AuthorName == eventArgs.OldName)
                {
                    sheetDescription.AuthorName = this.CloudRepository.User.Name;

                    using (var stream = this.storage.CreateFile(sheetDescription.Id + ".sheetdescription"))
                    {
                        sheetDescription.Save().WriteBox(stream);
                    }
                }
                else if (sheetDescription.AuthorName == this.CloudRepository.User.Name && sheetDescription.Uploaded)
                {
                    await this.RemoveLocalSheet(sheetDescription);
                }
            }

            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, EventArgs.Empty);
            }
        }

        private object lockObject = new object();
        /// <summary>
        /// Starts a new Load task when none exists or the last one has completed, and otherwise
        /// returns the running one so all callers await the same load. Once SheetDescriptions is
        /// set, later calls start a task that returns immediately.
        /// </summary>
        public Task AssertLoaded()
        {
            lock (this.lockObject)
            {
                if (this.assertAwaiter == null || this.assertAwaiter.IsCompleted)
                {
                    Logger.WriteLine("Begin SheetRepository AssertLoaded...");
                    this.assertAwaiter = Task.Run(new Action(this.Load));
                }
                else
                {
                    Logger.WriteLine("SheetRepository AssertLoaded already running, awaiting it...");
                }

                return this.assertAwaiter;
            }
        }

        void Load()
        {
            // This early return makes the storage scan happen only on the first load.
            if (this.SheetDescriptions != null)
            {
                return;
            }

            this.SheetDescriptions = new List<SheetDescription>();

            foreach (var name in this.storage.GetFileNames(string.Empty, "*.sheetdescription"))
            {
                try
                {
                    SheetDescription sheetDescription;
                    using (var stream = this.storage.OpenFile(name))
                    {
                        sheetDescription = SheetDescription.Load(Box.ReadBox(stream));
                    }

                    // Every description read from disk is marked Local, whatever type it was saved
                    // with.
                    sheetDescription.SheetType = SheetType.Local;
                    this.SheetDescriptions.Add(sheetDescription);
                }
                catch
                {
                    Logger.WriteLine("Failed to deserialize sheet description");
                    try
                    {
                        this.storage.DeleteFile(name);
                        // Strips the 11 characters of "description" from the file name, so
                        // "abc.sheetdescription" becomes "abc.sheet" and the matching sheet body
                        // is deleted too. Failures here are swallowed so one unreadable file does
                        // not stop the scan.
                        this.storage.DeleteFile(name.Substring(0, name.Length - 11));
                    }
                    catch
                    {
                    }
                }
            }

            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Collects the local sheets whose SongBase.Id is one of the song's matching ids, keyed by
        /// sheet Id. A sheet matched by several ids keeps the WeightedRating of the first id that
        /// reached it, because later duplicates are skipped. The rating is written onto the cached
        /// description objects themselves.
        /// </summary>
        public async Task<Dictionary<Guid, SheetDescription>> GetLocalSheetDescriptions(SongDescription song)
        {
            await this.AssertLoaded();

            var result = new Dictionary<Guid, SheetDescription>();

            foreach (var matchingSongId in song.MatchingSongs.Keys)
            {
                for (var j = 0; j < this.SheetDescriptions.Count; j++)
                {
                    if (matchingSongId == this.SheetDescriptions[j].SongBase.Id && !result.ContainsKey(this.SheetDescriptions[j].Id))
                    {
                        this.SheetDescriptions[j].WeightedRating = song.MatchingSongs[matchingSongId];
                        result.Add(this.SheetDescriptions[j].Id, this.SheetDescriptions[j]);
                    }
                }
            }

            return result;
        }

        public async Task RemoveLocalSheet(SheetDescription sheet)
        {
            await this.AssertLoaded();

            // The event fires only if the sheet was actually in the list, but the files below are
            // deleted either way.
            if (this.SheetDescriptions.Remove(sheet) && this.PropertyChanged != null)
            {
                this.PropertyChanged(this, EventArgs.Empty);
            }

            // Clearing Sheet and marking it Remote makes a later AssertSheetLoaded fetch it
            // through CloudRepository.
            sheet.Sheet = null;
            sheet.SheetType = SheetType.Remote;

            try
            {
                this.storage.DeleteFile(sheet.Id + ".sheet");
                this.storage.DeleteFile(sheet.Id + ".sheetdescription");
            }
            catch
            {
                Logger.WriteLine("Failed to delete local sheet");
            }
        }

        /// <summary>
        /// Overwrites every cached description file. It does nothing if the descriptions were never
        /// loaded, and it does not trigger a load itself.
        /// </summary>
        public void Save()
        {
            if (this.SheetDescriptions == null)
            {
                return;
            }

            for (var i = 0; i < this.SheetDescriptions.Count; i++)
            {
                using (var stream = this.storage.CreateFile(this.SheetDescriptions[i].Id + ".sheetdescription"))
                {
                    this.SheetDescriptions[i].Save().WriteBox(stream);
                }
            }
        }

        async Task SaveSheetDescription(SheetDescription sheetDescription)
        {
            await this.AssertLoaded();

            // Adds the description and notifies only if it is not already in the list, but the
            // description file is rewritten in every case.
            if (!this.SheetDescriptions.Contains(sheetDescription))
            {
                this.SheetDescriptions.Add(sheetDescription);

                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, EventArgs.Empty);
                }
            }

            using (var stream = this.storage.CreateFile(sheetDescription.Id + ".sheetdescription"))
            {
                sheetDescription.Save().WriteBox(stream);
            }
        }

        public async Task SaveSheet(SheetDescription sheetDescription)
        {
            await this.SaveSheet(sheetDescription, false);
        }

        internal async Task SaveSheet(SheetDescription sheetDescription, bool addStarScore)
        {
            // Tutorials and trial sheets are never stored locally. Sheet must be non-null here
            // because IsTrial is read from it.
            if (!sheetDescription.IsTutorial && !sheetDescription.Sheet.IsTrial)
            {
                sheetDescription.SheetType = SheetType.Local;
                // The description is recorded and written before the sheet body.
                await this.SaveSheetDescription(sheetDescription);

                var box = sheetDescription.Sheet.Save();

                if (addStarScore)
                {
                    // The star score generator runs on the note boxes selected from the serialized
                    // box, before that box is written out.
                    StarScoreGenerator.Generate(box.SelectBoxes("note").Cast<NoteBox>().ToList());
                }

                // The whole box is serialized into memory first and then copied into the created
                // file in one pass.
                using (var memoryStream = new MemoryStream())
                {
                    using (var stream = this.storage.CreateFile(sheetDescription.Id + ".sheet"))
                    {
                        box.WriteBox(memoryStream);
                        memoryStream.Seek(0, SeekOrigin.Begin);

                        memoryStream.CopyTo(stream);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true whenever Sheet is non-null after the attempt, including when it was already
        /// set before the call. If no sheet results, any leftover local files for this Id are
        /// removed and the description is marked Remote.
        /// </summary>
        public bool LoadLocalSheet(SheetDescription sheetDescription)
        {
            var sheetName = sheetDescription.Id + ".sheet";

            if (this.storage.FileExists(sheetName))
            {
                try
                {
                    using (var stream = this.storage.OpenFile(sheetName))
                    {
                        sheetDescription.Sheet = Sheet.Load(Box.ReadBox(stream), false);
                    }
                    sheetDescription.SheetType = SheetType.Local;
                }
                catch
                {
                    Logger.WriteLine("No local valid sheet found");
                }
            }

            if (sheetDescription.Sheet != null)
            {
                return true;
            }

            if (this.storage.FileExists(sheetName) || this.storage.FileExists(sheetName + "description"))
            {
                try
                {
                    this.storage.DeleteFile(sheetName);
                    // Appending "description" to "<Id>.sheet" gives the description file name
                    // "<Id>.sheetdescription".
                    this.storage.DeleteFile(sheetName + "description");
                }
                catch
                {
                }
            }

            sheetDescription.SheetType = SheetType.Remote;
            return false;
        }

        public async Task<bool> AssertSheetLoaded(SheetDescription sheetDescription)
        {
            if (sheetDescription.Sheet == null)
            {
                // Only descriptions marked Local try storage first. A failed local load falls
                // through to the remote fetch below.
                if (sheetDescription.SheetType == SheetType.Local)
                {
                    var isLoaded = this.LoadLocalSheet(sheetDescription);

                    if (isLoaded)
                    {
                        return true;
                    }
                }

                // A price above zero is passed to GetRemoteSheet as requiring a purchase.
                var requiresPurchase = this.CloudRepository.Monetization.GetSheetPrice(sheetDescription) > 0;
                var success = await this.CloudRepository.GetRemoteSheet(sheetDescription, requiresPurchase, false);

                return success;
            }

            return true;
        }
    }
}
