/*
 * Keeps the list of featured albums, fetching it from the cloud repository when possible and
 * otherwise falling back to a locally stored box file that is at most seven days old. LoadOnline
 * drives the flow. A successful fetch replaces Albums, stamps the current UTC time and saves; a
 * failed fetch reads the stored copy instead. In both cases the albums' songs are then merged into
 * the song repository's LocalAlbums, and downloaded files that no current song names are removed.
 * Delete wipes the downloaded songs and the stored file, while Unload clears only memory.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

using DalviLia.Framework.IO;
using DalviLia.Framework.Storage;
using PrinoZa.Entities;
using PrinoZa.WebServices;
using PrinoZa.Save;

namespace PrinoZa.Repository.Cache
{
    public class FeaturedCache
    {
        #region Fields
        
        private const string FeaturedFileName = "cache.ftr";

        private Storage storage;

        #endregion

        #region Properties

        public bool LoadedOnline { get; private set; }
        public List<FeaturedAlbum> Albums { get; private set; }
        public DateTime TimeStamp { get; private set; }
        public SongRepository SongRepository { get; private set; }
        #endregion

        public FeaturedCache(SongRepository songRepository)
        {
            SongRepository = songRepository;
            Albums = new List<FeaturedAlbum>();
            storage = Storage.GetStorage(StorageType.Local);
        }


        public async Task LoadOnline()
        {
            // Once a fetch has succeeded, later calls skip the network and only merge the
            // in-memory albums into the repository again.
            if (LoadedOnline)
            {
                AddAlbumsToSongRepository();
            }
            else
            {
                var sw = new Stopwatch();
                sw.Start();

                SongRepository.CloudRepository.ProgressCallback("Looking for new songs...", 0, true);
                var featured = await SongRepository.CloudRepository.GetFeaturedAlbums();

                // A null result from GetFeaturedAlbums is the only failure signal here; in that
                // case Albums keeps whatever the stored file yields.
                if (featured != null)
                {
                    // Great success!!
                    Albums = featured;
                    TimeStamp = DateTime.UtcNow;
                    LoadedOnline = true;
                    Save();
                }
                else
                {
                    // Load from cache
                    Load();
                    // This stays false even when the stored copy loads, so the next LoadOnline
                    // call tries the network again.
                    LoadedOnline = false;
                }

                AddAlbumsToSongRepository();
                Clean();
                
                sw.Stop();
                Logger.WriteLine((LoadedOnline ? "Featured songs loaded in " : "Featured songs failed to load in ") + sw.Elapsed);
            }
        }

        private void AddAlbumsToSongRepository()
        {
            for (int i = 0; i < Albums.Count; i++)
            {
                var featuredAlbum = Albums[i];

                // Albums are keyed by Name, but songs at the next step are filed under their own
                // Album value. That value must therefore match an existing key, or the indexer
                // throws.
                if (!SongRepository.LocalAlbums.ContainsKey(featuredAlbum.Name))
                {
                    SongRepository.LocalAlbums.Add(featuredAlbum.Name, new List<SongDescription>());
                }

                foreach (var song in featuredAlbum.Songs)
                {
                    SongRepository.LocalAlbums[song.Album].Add(song);
                }

                // Only freshly fetched albums get their per-album Load; albums read from the
                // stored file skip it.
                if (LoadedOnline)
                {
                    featuredAlbum.Load();
                }
            }
        }

        #region Caching

        /// <summary>
        /// Albums is cleared first, so any failure leaves it empty. Every exception is swallowed
        /// and logged, including a missing file or a box of another type: the as-cast gives null,
        /// and reading box.TimeStamp then throws.
        /// </summary>
        private void Load()
        {
            try
            {
                Albums.Clear();
                FeaturedCacheBox box;

                using (var file = storage.OpenFile(FeaturedFileName))
                {
                    box = Box.ReadBox(file) as FeaturedCacheBox;
                }

                // An entry older than seven days is discarded. For example, a stamp from ten days
                // ago is earlier than now minus seven days, so Delete runs and Albums stays empty.
                if (box.TimeStamp < DateTime.UtcNow.AddDays(-7))
                {
                    Delete();
                    return;
                }

                TimeStamp = box.TimeStamp;

                // Only sub-boxes tagged "ftal" become albums; other sub-boxes are ignored.
                foreach (Box albumBox in box.SelectBoxes("ftal"))
                {
                    Albums.Add(FeaturedAlbum.Load(albumBox));
                }

                Logger.WriteLine("Loaded featured cache from " + TimeStamp);
            }
            catch
            {
                Logger.WriteLine("Failed to load featured cache");
            }
        }

        /// <summary>
        /// Unlike Load, this has no catch, so a storage error here propagates out of LoadOnline.
        /// </summary>
        private void Save()
        {
            FeaturedCacheBox box = new FeaturedCacheBox();
            box.TimeStamp = TimeStamp;

            foreach (var featuredAlbum in Albums)
            {
                box.SubBoxes.Add(featuredAlbum.Save());
            }

            using (Stream file = storage.CreateFile(FeaturedFileName))
            {
                box.WriteBox(file);
            }
        }


        public void Clean()
        {
            // Picks on-disk song files that no current album's song names. The query is deferred,
            // so it is actually evaluated inside the try below.
            var invalidFiles =
                FeaturedSong.GetDownloadedFiles().Except(
                    this.Albums.SelectMany(featuredAlbum => featuredAlbum.Songs).Select(featuredSong => (featuredSong as FeaturedSong).FileName));

            // The first failing removal ends the loop silently, and any later stale files stay on
            // disk until the next Clean.
            try
            {
                foreach (var file in invalidFiles)
                {
                    FeaturedSong.RemoveSong(file);
                }
            }
            catch
            {}
        }

        /// <summary>
        /// Removing song files and deleting the box file are guarded separately, so a failure in
        /// one does not skip the other. Albums itself is left untouched.
        /// </summary>
        public void Delete()
        {
            var files = FeaturedSong.GetDownloadedFiles();

            try
            {
                foreach (var file in files)
                {
                    FeaturedSong.RemoveSong(file);
                }
            }
            catch
            { }
            
            try
            {
                storage.DeleteFile(FeaturedFileName);
            }
            catch
            {
                Logger.WriteLine("Failed to delete featured cache");
            }

            TimeStamp = DateTime.MinValue;
            LoadedOnline = false;
        }

        #endregion

        /// <summary>
        /// Files stay on disk, so a later failed fetch can still fall back to the stored copy.
        /// </summary>
        public void Unload()
        {
            Albums.Clear();
            LoadedOnline = false;
        }
    }
}
