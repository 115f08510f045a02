/*
 * Finds the audio track to play with a chosen sheet. It first matches the sheet against songs in
 * the local song repository. If nothing matches, or the load is online, it also searches a music
 * store and ranks the results by match value. Setting SheetDescription to a different sheet raises
 * SheetDescriptionChanged, whose handler empties both lists and invalidates, so each new sheet is
 * matched from scratch. Selecting a store song sets a flag that OnSongDownloaded later consumes to
 * jump straight to the difficulty menu with the newly downloaded match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using PrinoZa.Entities;
using PrinoZa.Flurry;
using PrinoZa.Grid.Models;
using PrinoZa.Repository;
using PrinoZa.Matchmaker;
using PrinoZa.WebServices;
using DalviLia.Framework.Web;

namespace PrinoZa.MenuLayer.Controllers
{
    public class MusicPickerMenuController : MenuController
    {
        public event EventHandler SheetDescriptionChanged;

        /// <summary>
        /// Set when a store link is opened. OnSongDownloaded looks for a new match only while this
        /// is true, and always resets it afterwards.
        /// </summary>
        bool storeOpened;
        SheetDescription sheetDescription;

        public IMusicService MusicService { get; private set; }
        public SheetDescription SheetDescription
        {
            get { return this.sheetDescription; }
            set
            {
                // This is a reference comparison, so assigning the same sheet again raises no
                // event and keeps the lists already loaded.
                if (this.sheetDescription != value)
                {
                    this.sheetDescription = value;
                    this.OnPropertyChanged();
                    if (this.SheetDescriptionChanged != null)
                        this.SheetDescriptionChanged(this, EventArgs.Empty);
                }
            }
        }

        List<MatchingSongModel> localSongs;
        public List<MatchingSongModel> LocalSongs
        {
            get { return this.localSongs; }
            set
            {
                if (this.localSongs != value)
                {
                    this.localSongs = value;
                    this.OnPropertyChanged();
                }
            }
        }

        List<StoreSong> storeSongs;
        public List<StoreSong> StoreSongs
        {
            get { return this.storeSongs; }
            set
            {
                if (this.storeSongs != value)
                {
                    this.storeSongs = value;
                    this.OnPropertyChanged();
                }
            }
        }

        public MusicPickerMenuController(Menu menu)
            : base(menu)
        {
            this.LocalSongs = new List<MatchingSongModel>();
            this.StoreSongs = new List<StoreSong>();

            this.MusicService = new ItunesMusicService();
            // Any change in the song repository invalidates this controller, so the next load
            // matches again against the updated local songs.
            this.Menu.Repository.SongRepository.PropertyChanged += (sender, args) => { this.Invalidate(); };
            // Clearing empties LocalSongs, which lets LoadLocal's emptiness check rematch for the
            // new sheet instead of keeping the old sheet's songs.
            this.SheetDescriptionChanged += (sender, args) => { this.Clear(); };
        }

        void Clear()
        {
            this.LocalSongs = new List<MatchingSongModel>();
            this.StoreSongs = new List<StoreSong>();
            this.Invalidate();
        }

        /// <summary>
        /// Without a sheet nothing is loaded. With two local matches and online false, the result
        /// is NotLoaded. With no local match, the store search decides between LoadedOnline and
        /// LoadFailed.
        /// </summary>
        protected override async Task<LoadState> Load(bool online)
        {
            if (this.SheetDescription == null)
                return LoadState.NotLoaded;

            await this.LoadLocal(online);
            this.Tooltip = LocalSongs.Count > 0
                ? "The sheet matched more than one of your songs. Please pick one to play."
                : "You don't have the song for the selected sheet on your device";

            // The store is searched when nothing local matched, or on an online load even if local
            // matches exist.
            if (LocalSongs.Count == 0 || online)
            {
                bool loadedOnline = await this.LoadStoreSongs();
                return loadedOnline ? LoadState.LoadedOnline : LoadState.LoadFailed;
            }

            return LoadState.NotLoaded;
        }

        /// <summary>
        /// Matching only runs while LocalSongs is empty, so repeated loads for the same sheet reuse
        /// the earlier result until Clear runs.
        /// </summary>
        async Task LoadLocal(bool online = false)
        {
            // required to assert that song has been loaded
            await this.Menu.Repository.SongRepository.AssertLoaded(online);

            // Match upon properties
            if (LocalSongs.Count == 0)
            {
                var matchingSongs = new List<MatchingSongModel>();
                // Each pair maps a song key to a match value. Only keys present in the
                // repository's LocalSongs become models, so matches for songs missing on the
                // device are dropped.
                foreach (var pair in this.SheetDescription.SongBase.MatchingSongs)
                {
                    SongDescription songDescription;
                    if (this.Menu.Repository.SongRepository.LocalSongs.TryGetValue(pair.Key, out songDescription))
                        matchingSongs.Add(new MatchingSongModel(songDescription, pair.Value));
                }

                // Best match comes first. For example, values 0.9 and 0.4 put the 0.9 song at
                // index 0, which is the one GetSong returns.
                this.LocalSongs = matchingSongs.OrderByDescending(matchingSongModel => matchingSongModel.MatchValue)
                    .ToList();
            }
        }

        public void OnMatchingSongSelected(MatchingSongModel matchingSong)
        {
            this.Menu.DifficultyMenuController.SongDescription = matchingSong.SongDescription;
            this.Menu.DifficultyMenuController.SheetDescription = this.SheetDescription;
            this.Menu.DifficultyMenuScreen.Navigate();
        }

        public void OnStoreSongSelected(StoreSong storeSong)
        {
            this.storeOpened = true;

            FlurryEvent e = new FlurryEvent("Opened Music Store");
            e.AddParameter("Title", storeSong.Title);
            e.AddParameter("Artist", storeSong.Artist);
            e.AddParameter("Url", storeSong.Link);
            e.Log();

            WebBrowser.Show(storeSong.Link);
        }

        public void OnSongDownloaded()
        {
            if (this.storeOpened)
            {
                // Scans every local song for one that lists this sheet's song base id among its
                // matches.
                foreach (var kvp in this.Menu.Repository.SongRepository.LocalSongs)
                {
                    float value;
                    if (kvp.Value.MatchingSongs.TryGetValue(this.SheetDescription.SongBase.Id, out value))
                    {
                        FlurryEvent e = new FlurryEvent("New song");
                        e.AddParameter("Artist", this.SheetDescription.SongBase.Artist);
                        e.AddParameter("Title", this.SheetDescription.SongBase.Title);
                        e.Log();

                        this.Menu.DifficultyMenuController.SongDescription = kvp.Value;
                        this.Menu.DifficultyMenuController.SheetDescription = this.SheetDescription;
                        this.Menu.DifficultyMenuScreen.Navigate();
                        // Only the first local song that matches is used. Without the break, later
                        // matches would navigate again.
                        break;
                    }
                }
            }

            this.storeOpened = false;
        }

        async Task<bool> LoadStoreSongs()
        {
            // Fetch songs from iTunes store
            var results = await this.MusicService.SearchTracks(this.SheetDescription.SongBase.GetSearchString(), 25, 100);

            // A null result counts as a failed search, and StoreSongs keeps its previous contents.
            if (results == null) return false;

            Matchmaker.Matchmaker.Make<SongBase, SongBase>(new List<SongBase>(results), new SongBase[] { this.SheetDescription.SongBase });

            var mappedStoreSongs = new List<StoreSong>();
            foreach (var song in results)
            {
                float value;
                // A result with no entry for the sheet's id gets match value 0, so it still
                // appears in the list, sorted last among non-negative values.
                if (!song.MatchingSongs.TryGetValue(this.SheetDescription.SongBase.Id, out value)) value = 0;
                song.MatchValue = value;
                mappedStoreSongs.Add(song);
            }

            this.StoreSongs = mappedStoreSongs
                .OrderByDescending(storeSong => storeSong.MatchValue)
                .ToList();

            return true;
        }

        public async Task PickSong(SheetDescription sheetDescription)
        {
            this.SheetDescription = sheetDescription;

            // Fetch local songs
            await this.LoadLocal();

            // Exactly one local match skips the picker and goes straight to the difficulty menu.
            // Zero or several matches show the picker screen, where store songs can load.
            if (this.LocalSongs.Count == 1)
                this.OnMatchingSongSelected(this.LocalSongs[0]);
            else
                this.Menu.MusicPickerMenuScreen.Navigate();
        }

        public async Task<SongDescription> GetSong(SheetDescription sheetDescription)
        {
            this.SheetDescription = sheetDescription;

            // Fetch local songs
            await this.LoadLocal();

            // Returns the highest-ranked local match, or null when the device has no matching
            // song. No store search happens here.
            if (this.LocalSongs.Count > 0)
                return this.LocalSongs[0].SongDescription;

            return null;
        }
    }
}
