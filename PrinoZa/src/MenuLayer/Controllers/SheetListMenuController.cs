/*
 * Builds the sheet-picker lists for one song. It fetches sheet descriptions from the repository,
 * scores each sheet by how well it matches the song and by its ratings, and splits the sheets into
 * featured, local and four quality tiers, each sorted by that score. Load starts a request tagged
 * with a fresh id, and the repository hands back batches through the offline and online callbacks,
 * which drop any batch whose id is no longer current. Rating totals build up across the batches of
 * one request and are reset by Clear, which also runs whenever the song or the sheet repository
 * changes. The remaining handlers pass a chosen sheet on to the difficulty, details or editing
 * flow.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using PrinoZa.Entities;
using PrinoZa.GameLayer;
using PrinoZa.GameScreen;
using PrinoZa.WebServices;

namespace PrinoZa.MenuLayer.Controllers
{
    public class SheetListMenuController : MenuController
    {
        /// <summary>
        /// Tags the current request; Clear sets it to Guid.Empty, so late callbacks from an earlier
        /// request no longer match.
        /// </summary>
        private Guid requestId;
        /// <summary>
        /// Running totals over every batch of the current request: rating times rating count, total
        /// ratings and total sheets. ProcessSheets derives the average vote and the confidence from
        /// them.
        /// </summary>
        private float voteSum;
        private int voteCount;
        private int totalSheetCount;
        private SongDescription songDescription;
        private List<SheetDescription> featuredSheets;
        private List<SheetDescription> localSheets;
        private List<SheetDescription> perfectSheets;
        private List<SheetDescription> goodSheets;
        private List<SheetDescription> averageSheets;
        private List<SheetDescription> poorSheets;

        public SongDescription SongDescription
        {
            get { return songDescription; }
            set
            {
                // Compares by reference and raises SongDescriptionChanged only on a real change,
                // which clears all lists through the handler added in the constructor.
                if (songDescription != value)
                {
                    songDescription = value;

                    if (SongDescriptionChanged != null)
                    {
                        SongDescriptionChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        public List<SheetDescription> FeaturedSheets
        {
            get { return featuredSheets; }
            set
            {
                // Only assigning a different list raises a change; adding to the existing list
                // does not, so ProcessSheets raises one change after filling every list.
                if (featuredSheets != value)
                {
                    featuredSheets = value;
                    OnPropertyChanged();
                }
            }
        }

        public List<SheetDescription> LocalSheets
        {
            get { return localSheets; }
            set
            {
                if (localSheets != value)
                {
                    localSheets = value;
                    OnPropertyChanged();
                }
            }
        }

        public List<SheetDescription> PerfectSheets
        {
            get { return perfectSheets; }
            set
            {
                if (perfectSheets != value)
                {
                    perfectSheets = value;
                    OnPropertyChanged();
                }
            }
        }

        public List<SheetDescription> GoodSheets
        {
            get { return goodSheets; }
            set
            {
                if (goodSheets != value)
                {
                    goodSheets = value;
                    OnPropertyChanged();
                }
            }
        }
        
        public List<SheetDescription> AverageSheets
        {
            get { return averageSheets; }
            set
            {
                if (averageSheets != value)
                {
                    averageSheets = value;
                    OnPropertyChanged();
                }
            }
        }
        
        public List<SheetDescription> PoorSheets
        {
            get { return poorSheets; }
            set
            {
                if (poorSheets != value)
                {
                    poorSheets = value;
                    OnPropertyChanged();
                }
            }
        }

        public event EventHandler SongDescriptionChanged;

        /// <summary>
        /// Raised when a load of the sheet lists has finished, whatever its result.
        /// </summary>
        public event EventHandler RefreshSheetsCompleted;

        public SheetListMenuController(Menu menu) : base(menu)
        {
            Tooltip = "Pick a sheet for your song!";
            // The lists must exist before Clear runs, since Clear empties them in place.
            FeaturedSheets = new List<SheetDescription>();
            LocalSheets = new List<SheetDescription>();
            PerfectSheets = new List<SheetDescription>();
            GoodSheets = new List<SheetDescription>();
            AverageSheets = new List<SheetDescription>();
            PoorSheets = new List<SheetDescription>();

            Clear();

            SongDescriptionChanged += delegate { Clear(); };

            // Any change in the sheet repository discards the shown lists, which may no longer
            // match its contents.
            Menu.Repository.SheetRepository.PropertyChanged += delegate { Clear(); };
        }

        /// <summary>
        /// Resets the request id, the rating totals and all six lists, then calls Invalidate.
        /// </summary>
        private void Clear()
        {
            requestId = Guid.Empty;
            voteSum = 0.0F;
            voteCount = 0;
            totalSheetCount = 0;
            FeaturedSheets.Clear();
            LocalSheets.Clear();
            PerfectSheets.Clear();
            GoodSheets.Clear();
            AverageSheets.Clear();
            PoorSheets.Clear();
            Invalidate();
        }

        /// <summary>
        /// Returns NotLoaded when no song is set; otherwise returns LoadedOnline when the
        /// repository reports an online load, and LoadFailed in every other case.
        /// </summary>
        protected override async Task<LoadState> Load(bool online)
        {
            if (SongDescription == null)
            {
                return LoadState.NotLoaded;
            }

            Clear();

            // Aborting pending repository work and issuing a new id keep results for a previous
            // song out of these lists.
            Menu.Repository.AbortAll();

            requestId = Guid.NewGuid();
            // The callbacks may run more than once before this await completes, and each call adds
            // a batch to the lists.
            bool loadedOnline = await Menu.Repository.GetSheetDescriptions(SongDescription, requestId, online, OfflineCallback, OnlineCallback);

            // Raised after the await whether or not the online load succeeded.
            if (RefreshSheetsCompleted != null)
            {
                RefreshSheetsCompleted(this, EventArgs.Empty);
            }

            if (loadedOnline)
            {
                return LoadState.LoadedOnline;
            }

            return LoadState.LoadFailed;
        }

        /// <summary>
        /// Ignores any batch whose id is not the current request's id, so batches from an aborted
        /// or cleared request are dropped.
        /// </summary>
        private void OfflineCallback(Guid callbackId, List<SheetDescription> result)
        {
            if (requestId != callbackId)
            {
                return;
            }

            ProcessSheets(result);
        }

        private void OnlineCallback(Guid callbackId, List<SheetDescription> result)
        {
            if (requestId != callbackId)
            {
                return;
            }
            
            ProcessSheets(result);
        }

        private void ProcessSheets(List<SheetDescription> sheets)
        {
            for (int i = 0; i < sheets.Count; i++)
            {
                voteSum += sheets[i].Rating * sheets[i].RatingCount;
                voteCount += sheets[i].RatingCount;
            }
            totalSheetCount += sheets.Count;
            // Confidence is the mean number of ratings per sheet and averageVote is the
            // count-weighted mean rating, both over all batches so far. For example, sheets rated
            // 4 by 10 users and 3 by 0 users give confidence 10/2 = 5 and averageVote 40/10 = 4.
            var confidence = (float)voteCount / totalSheetCount;
            var averageVote = voteSum / voteCount;

            // Records which of the five sortable lists received sheets in this batch, so only
            // those lists are sorted again.
            var sorting = new bool[5];

            for (int i = 0; i < sheets.Count; i++)
            {
                float percent;
                // A song with no known match percent is logged and scored as 0, so its sheet ends
                // up in PoorSheets unless it is local.
                if (!SongDescription.MatchingSongs.TryGetValue(sheets[i].SongBase.Id, out percent))
                {
                    Logger.WriteLine("Failed to get match percent for song " + sheets[i].SongBase.Id);
                    percent = 0.0F;
                }

                // Sheets without ratings keep their existing WeightedRating. For example, percent
                // 1.0, rating 4 with 10 ratings, confidence 5 and averageVote 4 give (1*4*10*2 +
                // 5*4)/(10+5) = 100/15, about 6.67.
                if (sheets[i].RatingCount > 0)
                {
                    sheets[i].WeightedRating = (percent * sheets[i].Rating * sheets[i].RatingCount * 2 + confidence * averageVote) / (sheets[i].RatingCount + confidence);
                }

                // Local sheets are taken first and are never sorted.
                if (sheets[i].SheetType == SheetType.Local)
                {
                    LocalSheets.Add(sheets[i]);
                    continue;
                }
                
                // A featured sheet with a match below 0.7 fails every tier below and ends in
                // PoorSheets.
                if (sheets[i].Featured && percent >= 0.7F)
                {
                    FeaturedSheets.Add(sheets[i]);
                    sorting[0] = true;
                    continue;
                }

                // Tiers are tried from the top, so a sheet that fails a tier's rating test falls
                // through to the next. For example, percent 0.95 with rating 3.8 from 10 ratings
                // fails Perfect, which needs more than 4, and lands in Good. Any sheet with fewer
                // than 5 ratings passes the rating test of every tier its percent reaches.
                if (percent > 0.9F)
                {
                    if (sheets[i].Rating > 4 || sheets[i].RatingCount < 5)
                    {
                        PerfectSheets.Add(sheets[i]);
                        sorting[1] = true;
                        continue;
                    }
                }

                if (percent > 0.8F)
                {
                    if (sheets[i].Rating > 3.5F || sheets[i].RatingCount < 5)
                    {
                        GoodSheets.Add(sheets[i]);
                        sorting[2] = true;
                        continue;
                    }
                }

                if (percent >= 0.7F)
                {
                    if (sheets[i].Rating > 3F || sheets[i].RatingCount < 5)
                    {
                        AverageSheets.Add(sheets[i]);
                        sorting[3] = true;
                        continue;
                    }
                }

                PoorSheets.Add(sheets[i]);
                sorting[4] = true;
            }

            // Sorts in descending order of WeightedRating; the whole list is sorted, so this batch
            // is merged with earlier ones.
            Comparison<SheetDescription> comparison = delegate (SheetDescription sheet1, SheetDescription sheet2) { return -sheet1.WeightedRating.CompareTo(sheet2.WeightedRating); };
            if (sorting[0])
            {
                FeaturedSheets.Sort(comparison);
            }
            if (sorting[1])
            {
                PerfectSheets.Sort(comparison);
            }
            if (sorting[2])
            {
                GoodSheets.Sort(comparison);
            }
            if (sorting[3])
            {
                AverageSheets.Sort(comparison);
            }
            if (sorting[4])
            {
                PoorSheets.Sort(comparison);
            }

            OnPropertyChanged();
        }

        /// <summary>
        /// Stops unless the song is downloaded, then starts the game in editing mode at Hard
        /// difficulty with a new sheet built from the remote song.
        /// </summary>
        public async Task OnCreateSelected()
        {
            if (SongDescription == null)
            {
                return;
            }

            var isDownloaded = await Game.AssertFeaturedSongDownloaded(SongDescription);
            if (!isDownloaded)
            {
                return;
            }

            var songBase = await Menu.Repository.SongRepository.GetRemoteSong(SongDescription);
            await Game.Play(new SheetDescription(songBase), SongDescription, GameMode.Editing, Difficulty.Hard);
        }

        public void OnSheetSelected(SheetDescription sheetDescription)
        {
            if (SongDescription == null)
            {
                return;
            }

            // The song and the sheet are handed to the difficulty controller before navigation, so
            // the difficulty screen has both when it opens.
            Menu.DifficultyMenuController.SongDescription = SongDescription;
            Menu.DifficultyMenuController.SheetDescription = sheetDescription;
            Menu.DifficultyMenuScreen.Navigate();
        }

        public async Task OnPoorSheetSelected(SheetDescription sheetDescription)
        {
            // Does nothing while a message box is already showing; a result of 0 is the first
            // button, "Yes", which continues as a normal selection.
            if (!Modal.MessageBoxController.Visible)
            {
                var result = await Modal.MessageBoxController.ShowMessageBox("Poor match", "This sheet appears to be a poor match. Are you sure you want to play with it?", "Yes", "No");
                if (result == 0)
                {
                    OnSheetSelected(sheetDescription);
                }
            }
        }

        public void OnSheetDetailsSelected(SheetDescription sheetDescription)
        {
            if (SongDescription == null)
            {
                return;
            }

            // Only the sheet is passed to the details controller before navigating; the song check
            // above only guards the call.
            Menu.SheetDetailsMenuController.SheetDescription = sheetDescription;
            Menu.SheetDetailsMenuScreen.Navigate();
        }
    }
}
