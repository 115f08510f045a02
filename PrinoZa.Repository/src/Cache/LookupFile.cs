/*
 * Stores items of T in an append-only data file, with a second file of 16-byte Guid keys and int
 * offsets into it, so one item can be read by seeking. Both files begin with the same 12-byte
 * header: an int version and a long count of seconds since 1904. Load rebuilds the in-memory
 * key-to-offset dictionary from the lookup file, and falls back to New, which recreates both files
 * empty. Add appends to both files and the dictionary together. TryGetValue seeks into the data
 * file, and Values streams every item in pages.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using PrinoZa.Entities.Save;
using DalviLia.Framework.Storage;

namespace PrinoZa.Repository.Cache
{
    public class LookupFile<T> where T : ISerializable, new()
    {
        #region Statics

        private const int Version = 2;
        /// <summary>
        /// Values yields pages of at most this many items; for example, 25000 stored items come
        /// back as 10000, 10000 and 5000.
        /// </summary>
        private const int PageSize = 10000;

        #endregion

        private DateTime timeStamp;
        /// <summary>
        /// Subscribed only by the constructor; it fires from the TimeStamp setter to rewrite both
        /// file headers.
        /// </summary>
        private event EventHandler TimeStampChanged;

        /// <summary>
        /// Null until Load or New runs and again after Unload, which is why Count checks for null.
        /// </summary>
        private Dictionary<Guid, int> lookupDictionary;
        /// <summary>
        /// Derives each item's key in Add. Keys must be unique, because Dictionary.Add throws on a
        /// duplicate.
        /// </summary>
        private Func<T, Guid> keyFunction;

        #region Properties

        public Storage Storage { get; private set; }
        public string LookupFileName { get; private set; }
        public string DataFileName { get; private set; }
        public bool Loaded { get; private set; }

        public DateTime TimeStamp
        {
            get { return timeStamp; }
            set
            {
                // Assigning the current value does nothing, so the headers are rewritten only on a
                // real change.
                if (timeStamp != value)
                {
                    timeStamp = value;
                    if (TimeStampChanged != null)
                    {
                        TimeStampChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        public T this[Guid key]
        {
            get { return Get(key); }
        }

        public int Count
        {
            get { return lookupDictionary == null ? 0 : lookupDictionary.Count; }
        }

        #endregion

        #region Constructors

        public LookupFile(Storage storage, string lookupFileName, string dataFileName, Func<T, Guid> keyFunction)
        {
            Storage = storage;
            LookupFileName = lookupFileName;
            DataFileName = dataFileName;
            this.keyFunction = keyFunction;

            TimeStampChanged += LookupFile_TimeStampChanged;
        }

        #endregion

        /// <summary>
        /// Skipped while not loaded. A stamp set before New is written by New's own header, while a
        /// successful Load replaces it with the stamp read from the file.
        /// </summary>
        private void LookupFile_TimeStampChanged(object sender, EventArgs e)
        {
            if (!Loaded)
            {
                return;
            }

            foreach (var fileName in new[] { LookupFileName, DataFileName })
            {
                // The file is opened with FileMode.Open rather than recreated, so the writes
                // overwrite only the 12-byte header at the start and the records after it stay in
                // place.
                using (BinaryWriter bw = new BinaryWriter(Storage.OpenFile(fileName, FileMode.Open, FileAccess.Write)))
                {
                    bw.Write(Version);
                    bw.Write((long)(TimeStamp - new DateTime(1904, 1, 1)).TotalSeconds);
                }
            }
        }

        /// <summary>
        /// Creating the files replaces any existing contents, leaving both holding only a header
        /// and the lookup empty but usable.
        /// </summary>
        public void New()
        {
            lookupDictionary = new Dictionary<Guid, int>();

            // Create files from scratch
            foreach (var fileName in new[] { LookupFileName, DataFileName })
            {
                using (BinaryWriter bw = new BinaryWriter(Storage.CreateFile(fileName)))
                {
                    bw.Write(Version);
                    bw.Write((long)(TimeStamp - new DateTime(1904, 1, 1)).TotalSeconds);
                }   
            }

            Loaded = true;
        }

        public void Load()
        {
            if (Loaded)
            {
                return;
            }

            lookupDictionary = new Dictionary<Guid, int>();

            try
            {
                using (Stream file = Storage.OpenFile(LookupFileName))
                {
                    using (BinaryReader br = new BinaryReader(file))
                    {
                        int version = br.ReadInt32();
                        if (version != Version)
                        {
                            // Thrown on purpose so the catch below runs New, which discards files
                            // in the old format.
                            throw new Exception("Invalid cache version");
                        }

                        // Sets the field directly, so the setter's header rewrite does not fire.
                        timeStamp = new DateTime(1904, 1, 1).AddSeconds(br.ReadInt64());

                        byte[] keyBytes = new byte[16];
                        int dataOffset;
                        // Each lookup record is 20 bytes: 16 key bytes followed by a 4-byte data
                        // offset.
                        while (file.Position < file.Length)
                        {
                            br.Read(keyBytes, 0, keyBytes.Length);
                            dataOffset = br.ReadInt32();
                            // A duplicate key or truncated record throws here as well, which also
                            // sends control to New and empties both files.
                            lookupDictionary.Add(new Guid(keyBytes), dataOffset);
                        }
                    }
                }

                Loaded = true;
            }
            catch
            {
                // File missing or header wrong, create new
                New();
            }
        }

        /// <summary>
        /// Only memory is dropped; the files remain, so a later Load rebuilds the dictionary from
        /// them.
        /// </summary>
        public void Unload()
        {
            Loaded = false;
            lookupDictionary = null;
        }

        #region Helpers

        public void Delete()
        {
            if (Storage.FileExists(LookupFileName))
            {
                Storage.DeleteFile(LookupFileName);
            }

            if (Storage.FileExists(DataFileName))
            {
                Storage.DeleteFile(DataFileName);
            }

            if (lookupDictionary != null)
            {
                lookupDictionary.Clear();
            }

            // The lookup is marked unloaded, so Load or New must recreate the files before Add.
            Loaded = false;
            // The field is set directly, so the setter's header rewrite does not run.
            timeStamp = DateTime.MinValue;
        }

        /// <summary>
        /// In Append mode the data file's position before serializing is the item's first byte. For
        /// example, the first item added after New sits at offset 12, just past the header.
        /// </summary>
        public void Add(T item)
        {
            if (!Loaded)
            {
                throw new Exception("Lookup not loaded yet");
            }

            using (Stream dataFile = Storage.OpenFile(DataFileName, FileMode.Append, FileAccess.Write))
            {
                using (BinaryWriter dataWriter = new BinaryWriter(dataFile))
                {
                    using (Stream lookupFile = Storage.OpenFile(LookupFileName, FileMode.Append, FileAccess.Write))
                    {
                        using (BinaryWriter lookupWriter = new BinaryWriter(lookupFile))
                        {
                            Guid key = keyFunction(item);
                            int position = (int) dataFile.Position;
                            // The dictionary is updated before either file is written, so a
                            // duplicate key throws before anything reaches disk.
                            lookupDictionary.Add(key, position);
                            item.Serialize(dataWriter);
                            lookupWriter.Write(key.ToByteArray());
                            lookupWriter.Write(position);
                        }
                    }
                }
            }
        }

        // Slightly optimized batch version
        public void Add(IEnumerable<T> items)
        {
            if (!Loaded)
            {
                throw new Exception("Lookup not loaded yet");
            }

            // Both files are opened once for the whole batch. A duplicate key midway stops the
            // loop, but items already appended stay in the files and the dictionary.
            using (Stream dataFile = Storage.OpenFile(DataFileName, FileMode.Append, FileAccess.Write))
            {
                using (BinaryWriter dataWriter = new BinaryWriter(dataFile))
                {
                    using (Stream lookupFile = Storage.OpenFile(LookupFileName, FileMode.Append, FileAccess.Write))
                    {
                        using (BinaryWriter lookupWriter = new BinaryWriter(lookupFile))
                        {
                            foreach (var item in items)
                            {
                                Guid key = keyFunction(item);
                                int position = (int)dataFile.Position;
                                lookupDictionary.Add(key, position);
                                item.Serialize(dataWriter);
                                lookupWriter.Write(key.ToByteArray());
                                lookupWriter.Write(position);
                            }
                        }
                    }
                }
            }
        }


        public bool Contains(Guid key)
        {
            if (!Loaded)
            {
                throw new Exception("Lookup not loaded yet");
            }

            return lookupDictionary.ContainsKey(key);
        }

        /// <summary>
        /// Opens the data file afresh on every call, seeks to the stored offset and deserializes
        /// exactly one item; an unknown key returns false without touching disk.
        /// </summary>
        public bool TryGetValue(Guid key, out T item)
        {
            int offset;
            if (!lookupDictionary.TryGetValue(key, out offset))
            {
                item = default(T);
                return false;
            }

            using (Stream dataFile = Storage.OpenFile(DataFileName))
            {
                using (BinaryReader br = new BinaryReader(dataFile))
                {
                    dataFile.Seek(offset, SeekOrigin.Begin);
                    item = new T();
                    item.Deserialize(br);
                    return true;

                }
            }
        }

        /// <summary>
        /// Reads the data file sequentially and ignores the lookup file, so items come back in
        /// append order. The same list object is cleared once the consumer resumes, so a caller
        /// that keeps a page must copy it first.
        /// </summary>
        public IEnumerable<List<T>> Values()
        {
            using (Stream dataFile = Storage.OpenFile(DataFileName))
            using (BinaryReader dataReader = new BinaryReader(dataFile))
            {
                int version = dataReader.ReadInt32();
                if (version != Version)
                {
                    // A data file with another version yields no pages at all.
                    yield break;
                }

                // Skips the stored time, which this method does not use.
                dataReader.ReadInt64();

                List<T> list = new List<T>(PageSize);

                T item;
                while (dataFile.Position < dataFile.Length)
                {
                    item = new T();
                    item.Deserialize(dataReader);
                    list.Add(item);

                    if (list.Count >= PageSize)
                    {
                        yield return list;

                        list.Clear();
                    }
                }

                if (list.Count > 0)
                {
                    yield return list;
                }
            }
        }

        /// <summary>
        /// Used by the indexer. Unlike TryGetValue, it checks Loaded and reports a missing key by
        /// throwing KeyNotFoundException.
        /// </summary>
        private T Get(Guid key)
        {
            if (!Loaded)
            {
                throw new Exception("Lookup not loaded yet");
            }

            T value;
            if (!TryGetValue(key, out value))
            {
                throw new KeyNotFoundException();
            }

            return value;
        }

        #endregion
    }
}
