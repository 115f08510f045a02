/*
 * Persists the repository's local songs, grouped by album name, in one binary file. The file
 * starts with a version number and a save time, followed by serialized songs until the end of the
 * stream. Load reads it at most once until Unload. Save rewrites the file from Albums, and Update
 * swaps in a new dictionary without writing it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using PrinoZa.WebServices;
using DalviLia.Framework.Storage;
using PrinoZa.Entities;

namespace PrinoZa.Repository.Cache
{
    public class LocalCache
    {
        public const string LocalFileName = "cache.lcl";

        /// <summary>
        /// When the stored version differs, Load treats the file as empty rather than failing.
        /// </summary>
        private const int CacheVersion = 2;

        private Storage storage;

        #region Properties

        public bool Loaded { get; private set; }
        public Dictionary<string, List<SongBase>> Albums { get; private set; }
        public DateTime TimeStamp { get; private set; }
        public SongRepository SongRepository { get; private set; }
        #endregion

        public LocalCache(SongRepository songRepository)
        {
            SongRepository = songRepository;
            storage = Storage.GetStorage(StorageType.Local);
            Albums = new Dictionary<string, List<SongBase>>();
        }

        public void Delete()
        {
            if (storage.FileExists(LocalFileName))
            {
                storage.DeleteFile(LocalFileName);
            }
        }

        /// <summary>
        /// Any failure, such as a missing file or a truncated record, still marks the cache loaded.
        /// Songs read before the error stay in Albums, and Save is then allowed to overwrite the
        /// file.
        /// </summary>
        public void Load()
        {
            if (Loaded)
            {
                return;
            }

            SongRepository.CloudRepository.ProgressCallback("Loading cache...", 0, false);

            try
            {
                int count = 0;
                Stopwatch sw = new Stopwatch();
                sw.Start();

                using (Stream file = storage.OpenFile(LocalFileName))
                using (BinaryReader br = new BinaryReader(file))
                {
                    // Check cache version, skip if outdated
                    int version = br.ReadInt32();
                    // An outdated file leaves Albums empty and TimeStamp unchanged.
                    if (version != CacheVersion)
                    {
                        Loaded = true;
                        return;
                    }

                    // Times are stored as whole seconds since 1 January 1904; for example, a
                    // stored value of 86400 reads back as 2 January 1904.
                    DateTime baseTime = new DateTime(1904, 1, 1);
                    TimeStamp = baseTime.AddSeconds(br.ReadInt64());

                    // No record count is stored, so reading continues until the stream is
                    // exhausted.
                    while (file.Position < file.Length)
                    {
                        SongBase song = SongBase.Deserialize(br);

                        if (!Albums.ContainsKey(song.Album))
                        {
                            Albums.Add(song.Album, new List<SongBase>());
                        }
                        Albums[song.Album].Add(song);
                        count++;
                    }
                }

                Loaded = true;

                sw.Stop();
                Logger.WriteLine(count.ToString() + " cached local songs loaded in " + sw.Elapsed + " (" + TimeStamp + ")");

            }
            catch
            {
                Loaded = true;
            }
        }

        /// <summary>
        /// Throws unless Load has run since construction or since the last Unload.
        /// </summary>
        public void Save()
        {
            if (!Loaded)
            {
                throw new Exception("Cache not loaded");
            }

            using (BinaryWriter bw = new BinaryWriter(storage.CreateFile(LocalFileName)))
            {
                bw.Write(CacheVersion);
                // The header records the moment of saving, not the TimeStamp property, and the
                // cast drops fractional seconds.
                bw.Write((long) (DateTime.UtcNow - new DateTime(1904, 1, 1)).TotalSeconds);

                foreach (var album in Albums.Values)
                {
                    foreach (var song in album)
                    {
                        song.Serialize(bw);
                    }
                }
            }

            Logger.WriteLine("Local song cache saved");
        }

        #region Helpers

        public void Unload()
        {
            Loaded = false;
            Albums.Clear();
        }

        /// <summary>
        /// Replaces the dictionary reference only; Loaded is unchanged, and nothing reaches disk
        /// until Save is called.
        /// </summary>
        public void Update(Dictionary<string, List<SongBase>> albums)
        {
            Albums = albums;
        }

        #endregion
    }
}
