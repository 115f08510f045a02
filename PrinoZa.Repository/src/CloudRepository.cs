/*
 * Connects one user to the remote service and keeps the local user, Monetization, SongRepository
 * and SheetRepository in step with it. Most public operations first call AssertUserCreated, then
 * make one or more CloudInterface calls, and report through ProgressCallback and FinishedCallback;
 * FinishedCallback receives null when there is no message to show and a text otherwise. CheckIn
 * lets only one SynchronizeUser run at a time. That method loads purchase settings and then copies
 * the check-in response into the user and Monetization. The sheet listing methods hand local
 * results to an offline callback first. When songs were loaded online, they then fetch remote
 * sheets, match them to local songs through FindSongsForSheets, and pass them to an online
 * callback.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ICSharpCode.SharpZipLib.GZip;
using PrinoZa.Entities;
using PrinoZa.WebServices;
using DalviLia.Framework.Collections.Generic;
using DalviLia.Framework.IO;
using DalviLia.Framework.Storage;
using DalviLia.Framework.Store;

namespace PrinoZa.Repository
{
    /// <summary>
    /// One instance per user; the sub-repositories it builds receive this instance so they can
    /// reach the user, the callbacks and the other repositories through it.
    /// </summary>
    public class CloudRepository
    {
        public User User { get; private set; }

        /// <summary>
        /// Takes a message, a percentage from 0 to 100 and a flag; sheet searching and the referral
        /// check-in pass true for the flag, every other call here passes false.
        /// </summary>
        public Action<string, int, bool> ProgressCallback { get; private set; }

        /// <summary>
        /// Gets null on success and also on some failures (a thrown update, a failed remote sheet
        /// search), so null means "close without a message" rather than strictly "succeeded".
        /// </summary>
        public Action<string> FinishedCallback { get; private set; }

        public Action LongCallback { get; private set; }

        public CloudInterface CloudInterface { get; private set; }

        public SongRepository SongRepository { get; private set; }

        public SheetRepository SheetRepository { get; private set; }

        public LeaderboardRepository LeaderboardRepository { get; private set; }

        public Monetization Monetization { get; private set; }

        /// <summary>
        /// Task of the most recent synchronization; it is replaced only under lockObject and only
        /// when it is null or already completed.
        /// </summary>
        private Task<bool> checkinAwaiter;
        private object lockObject = new object();

        /// <summary>
        /// The user and all three callbacks are required; builtInAlbumsFunc goes to SongRepository
        /// unchecked. The properties are assigned before the sub-repositories are built so they
        /// find them set, and Monetization is created last, so it is still null while the others
        /// are being constructed.
        /// </summary>
        public CloudRepository(User user, Func<Album[]> builtInAlbumsFunc, Action<string, int, bool> progressCallback, Action<string> finishedCallback, Action longCallback)
        {
            if (user == null)
            {
                throw new ArgumentNullException("user");
            }
            if (progressCallback == null)
            {
                throw new ArgumentNullException("progressCallback");
            }
            if (finishedCallback == null)
            {
                throw new ArgumentNullException("finishedCallback");
            }
            if (longCallback == null)
            {
                throw new ArgumentNullException("longCallback");
            }

            this.User = user;
            this.ProgressCallback = progressCallback;
            this.FinishedCallback = finishedCallback;
            this.LongCallback = longCallback;

            this.CloudInterface = new CloudInterface(this.User);
            this.LeaderboardRepository = new LeaderboardRepository(this, this.User);
            this.SongRepository = new SongRepository(this, builtInAlbumsFunc);
            this.SheetRepository = new SheetRepository(this);
            this.Monetization = new Monetization(this);
        }

        /// <summary>
        /// Checking and starting happen together under the lock, so two callers that arrive while a
        /// check-in runs both await the same task and only one SynchronizeUser is in flight; once
        /// it completes, the next call starts a new one. The await stays outside the lock because
        /// C# does not allow await inside a lock statement.
        /// </summary>
        public async Task<bool> CheckIn()
        {
            lock (this.lockObject)
            {
                if (this.checkinAwaiter == null || this.checkinAwaiter.IsCompleted)
                {
                    Logger.WriteLine("Begin CheckIn...");
                    this.checkinAwaiter = SynchronizeUser();
                }
                else
                {
                    Logger.WriteLine("CheckIn already running, awaiting it...");
                }
            }

            return await this.checkinAwaiter;
        }

        /// <summary>
        /// Returns at once when User.Created is already true; otherwise asks the service to create
        /// the user and saves the outcome either way, so a failure stores false and the next call
        /// tries again.
        /// </summary>
        public async Task<bool> AssertUserCreated()
        {
            if (this.User.Created)
            {
                return true;
            }

            Logger.WriteLine("Begin creating user...");

            Stopwatch sw = new Stopwatch();
            sw.Start();

            bool created = await this.CloudInterface.CreateUserAsync(this.User);
            this.User.Created = created;
            this.User.Save();

            sw.Stop();
            Logger.WriteLine((created ? "User created in " : "Failed to create user in ") + sw.Elapsed);

            return created;
        }

        /// <summary>
        /// Three steps in a fixed order: make sure the user exists, fetch purchase settings, then
        /// check in. Any null response ends with false. Settings are stored before the check-in, so
        /// whenever Monetization.CheckedIn is true, Settings is set as well; EnterReferralCode
        /// relies on this.
        /// </summary>
        private async Task<bool> SynchronizeUser()
        {
            bool userCreated = await this.AssertUserCreated();
            if (!userCreated)
            {
                return false;
            }

            Stopwatch sw = new Stopwatch();
            sw.Start();

            PurchaseSettings purchaseSettings = await this.CloudInterface.GetPurchaseSettings();
            if (purchaseSettings == null)
            {
                sw.Stop();
                Logger.WriteLine("Monetization settings failed to retrieve in " + sw.Elapsed);
                sw.Reset();
                return false;
            }

            this.Monetization.Settings = purchaseSettings;

            sw.Stop();
            Logger.WriteLine("Monetization settings retrieved in " + sw.Elapsed);
            // Reset before restarting so the logged check-in time covers only the check-in call
            // and not the settings request.
            sw.Reset();

            sw.Start();

            CheckInResponse checkInResponse = await this.CloudInterface.CheckIn();
            if (checkInResponse != null)
            {
                this.Monetization.CheckedIn = true;

                sw.Stop();
                Logger.WriteLine("Checkin completed in " + sw.Elapsed);
                this.UpdateUser(checkInResponse);
                return true;
            }
            else
            {
                sw.Stop();
                Logger.WriteLine("Checkin failed in " + sw.Elapsed);
                return false;
            }
        }

        /// <summary>
        /// Replaces local values with the server's: the bought-sheet set is rebuilt from scratch,
        /// and the last bonus date is converted to UTC so it matches DateTime.UtcNow in
        /// TryFulfillDailyBonus. MaintainProducts runs before each server product id is re-added as
        /// a purchased and fulfilled durable product; the empty strings are used because the
        /// response carries only the id.
        /// </summary>
        private void UpdateUser(CheckInResponse response)
        {
            this.User.Name = response.NickName;
            this.Monetization.Coins = response.Coins;
            this.Monetization.LastBonusTime = response.LastDailyBonusDate.ToUniversalTime();
            this.Monetization.BoughtSheets = new SortedCollection<Guid>(response.Sheets);
            this.Monetization.ReferralCode = response.ReferralCode;
            this.Monetization.Referred = response.Referred;
            this.User.FacebookConnected = response.FacebookConnected;

            this.Monetization.MaintainProducts();

            foreach (var productId in response.Products)
            {
                var product = new InAppProduct(productId, "", "", "", InAppProductType.Durable);
                product.Purchased = true;
                product.Fulfilled = true;
                this.Monetization.AddProduct(product);
            }
        }

        /// <summary>
        /// An unchanged name returns with no callback at all. Validation failures throw before any
        /// progress is shown, so they need no FinishedCallback. The length counts spaces: "ab  "
        /// has length 4 and passes, while an all-whitespace name is rejected. Once progress has
        /// started, every exit calls FinishedCallback, and the local name is saved only after the
        /// server accepts it.
        /// </summary>
        public async Task ChangeName(string name)
        {
            if (name == this.User.Name)
            {
                return;
            }

            if (string.IsNullOrWhiteSpace(name) || name.Length < 4)
            {
                throw new ArgumentException("The name you picked is too short. It has to be at least 4 characters long.");
            }

            if (name.Length > 20)
            {
                throw new ArgumentException("The name you picked is too long. It has to be at most 20 characters long.");
            }

            if (!name.IsAscii() || name.IndexOfAny("/\\#?".ToCharArray()) >= 0)
            {
                throw new ArgumentException("The name you picked contains not supported characters");
            }

            if (ProfanityFilter.Profane(name))
            {
                throw new ArgumentException("The name you picked contains profanity");
            }

            Stopwatch sw = new Stopwatch();
            sw.Start();

            this.ProgressCallback.Invoke("Connecting...", 0, false);

            if (!await this.AssertUserCreated())
            {
                this.FinishedCallback.Invoke("Connection failed");
                return;
            }

            bool result;
            try
            {
                result = await this.CloudInterface.UpdateUser(name);
            }
            catch (Exception)
            {
                // Closes the progress display before rethrowing so the caller's UI is not left
                // waiting.
                this.FinishedCallback.Invoke(null);
                throw;
            }

            sw.Stop();
            Logger.WriteLine("Update user completed in " + sw.Elapsed + ". Result: " + (result ? "Success" : "Fail"));

            if (!result)
            {
                this.FinishedCallback.Invoke("Connection failed");
                return;
            }

            this.User.Name = name;
            this.User.Save();

            this.FinishedCallback.Invoke(null);
        }

        /// <summary>
        /// Both callbacks are required. The offline callback gets a copy of the local list after
        /// song matching; remote work follows only when songs were loaded online. In that case
        /// false means the online load was not reached or at least one sheet could not be fetched.
        /// </summary>
        public async Task<bool> GetDownloadedSheetDescriptions(bool online, Action<List<SheetDescription>> offlineCallback, Action<List<SheetDescription>> onlineCallback)
        {
            if (offlineCallback == null)
            {
                throw new ArgumentNullException("offlineCallback");
            }
            if (onlineCallback == null)
            {
                throw new ArgumentNullException("onlineCallback");
            }

            await this.SongRepository.AssertLoaded(online);

            List<SheetDescription> sheetDescriptions = this.SheetRepository.SheetDescriptions;
            await this.FindSongsForSheets(sheetDescriptions, false);

            offlineCallback.Invoke(sheetDescriptions.ToList());

            if (this.SongRepository.OnlineLoadState != LoadState.LoadedOnline)
            {
                return false;
            }

            // Bought sheets minus local ones: bought {A, B, C} with local {A, C} leaves {B}. When
            // nothing is missing, the method returns true without calling onlineCallback.
            List<Guid> missing = new List<Guid>(this.Monetization.BoughtSheets);
            foreach (SheetDescription sheetDescription in this.SheetRepository.SheetDescriptions)
            {
                missing.Remove(sheetDescription.Id);
            }

            if (missing.Count == 0)
            {
                return true;
            }

            List<SheetDescription> lateArrived = new List<SheetDescription>();

            bool successful = true;
            // Each missing sheet is fetched on its own; a null result only marks the run
            // unsuccessful, and the sheets that did arrive are still delivered.
            foreach (Guid guid in missing)
            {
                SheetDescription sheet = await this.CloudInterface.GetSheetAsync(guid);
                if (sheet == null)
                {
                    successful = false;
                    continue;
                }

                sheet.SheetType = SheetType.Remote;
                sheet.Uploaded = true;
                lateArrived.Add(sheet);
            }

            await this.FindSongsForSheets(lateArrived, true);
            onlineCallback(lateArrived);

            return successful;
        }

        /// <summary>
        /// requestId is handed back unchanged with each callback so the caller can tell which
        /// request a list belongs to. Local sheets are sorted by SheetDescription's own ordering
        /// and delivered before any network work. Returns false when songs are not loaded online or
        /// a remote lookup fails.
        /// </summary>
        public async Task<bool> GetSheetDescriptions(SongDescription song, Guid requestId, bool online, Action<Guid, List<SheetDescription>> offlineCallback, Action<Guid, List<SheetDescription>> onlineCallback)
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();

            Dictionary<Guid, SheetDescription> descriptions = await this.SheetRepository.GetLocalSheetDescriptions(song);
            List<SheetDescription> localSheets = descriptions.Values.ToList();
            localSheets.Sort();

            offlineCallback.Invoke(requestId, localSheets);

            sw.Stop();
            Logger.WriteLine(localSheets.Count + " local SheetDescriptions loaded in " + sw.Elapsed);
            sw.Reset();

            sw.Start();

            await this.SongRepository.AssertLoaded(online);

            if (this.SongRepository.OnlineLoadState != LoadState.LoadedOnline)
            {
                return false;
            }

            // With no matching songs there is nothing remote to ask for; this returns true with no
            // progress or finished callback.
            if (song.MatchingSongs.Count == 0)
            {
                return true;
            }

            this.ProgressCallback.Invoke("Looking for sheets...", 0, true);

            // Starting at -1 makes sure the first computed percentage is always reported.
            int lastUpdated = -1;
            int matchingSongsProcessed = 0;

            foreach (KeyValuePair<Guid, float> matchingSong in song.MatchingSongs)
            {
                Guid songId = matchingSong.Key;

                List<SheetDescription> remoteResult = await this.CloudInterface.GetSheetsForSongAsync(songId);

                matchingSongsProcessed++;

                // Truncating percentage: with 3 songs the steps are 33, 66, 100. With 200 songs,
                // song 1 gives 0 and songs 2 and 3 both give 1, so the repeated value is not
                // reported again.
                int progress = (int)(((float)matchingSongsProcessed / (float)song.MatchingSongs.Count) * 100.0f);

                if (progress > lastUpdated)
                {
                    this.ProgressCallback.Invoke("Looking for sheets...", progress, true);
                    lastUpdated = progress;
                }

                // One failed lookup ends the whole search with false; lists already passed to
                // onlineCallback for earlier songs stay delivered.
                if (remoteResult == null)
                {
                    this.FinishedCallback.Invoke(null);
                    return false;
                }

                /*
                 * Copy online information of SheetDescription into local one.
                 * Collect the sheet descriptions that do not exist locally yet.
                 */
                List<SheetDescription> lateArrived = new List<SheetDescription>();

                // A remote sheet that already exists locally is not forwarded. Its play count,
                // rating and rating count are copied only when the remote has more ratings: local
                // 3 and remote 5 takes all three values, equal counts keep the local ones.
                // Featured always follows the remote.
                for (int i = 0; i < remoteResult.Count; i++)
                {
                    remoteResult[i].SheetType = SheetType.Remote;
                    remoteResult[i].Uploaded = true;
                    SheetDescription getSheetDescription;
                    if (descriptions.TryGetValue(remoteResult[i].Id, out getSheetDescription))
                    {
                        if (getSheetDescription.RatingCount < remoteResult[i].RatingCount)
                        {
                            getSheetDescription.PlayCount = remoteResult[i].PlayCount;
                            getSheetDescription.Rating = remoteResult[i].Rating;
                            getSheetDescription.RatingCount = remoteResult[i].RatingCount;
                        }
                        getSheetDescription.Featured = remoteResult[i].Featured;
                        continue;
                    }

                    lateArrived.Add(remoteResult[i]);
                }

                /*
                 * For all the late arriving sheets, find their songs
                 * and pass them on.
                 */
                await this.FindSongsForSheets(lateArrived, false);
                // Called once per matching song, also with an empty list when every remote sheet
                // was already known locally.
                onlineCallback.Invoke(requestId, lateArrived);
            }

            sw.Stop();
            Logger.WriteLine("Remote SheetDescriptions loaded in " + sw.Elapsed);
            this.FinishedCallback.Invoke(null);
            return true;
        }

        /// <summary>
        /// silent hides only the opening progress message and the message for an empty download;
        /// the user-creation failure and every later outcome still reach FinishedCallback. A full
        /// (non-trial) download buys the sheet as soon as the bytes arrive, before they are
        /// decoded.
        /// </summary>
        public async Task<bool> GetRemoteSheet(SheetDescription sheetDescription, bool trial, bool silent)
        {
            if (!silent)
            {
                this.ProgressCallback.Invoke("Loading sheet...", 0, false);
            }

            if (!await this.AssertUserCreated())
            {
                this.FinishedCallback.Invoke("Connection failed");
                return false;
            }

            try
            {
                byte[] bytes = await this.CloudInterface.GetBinarySheetUsingRawAsync(sheetDescription.Id, trial);
                if (bytes == null)
                {
                    if (!silent)
                    {
                        this.FinishedCallback.Invoke("Connection failed");
                    }
                    return false;
                }

                if (!trial)
                {
                    this.Monetization.BuySheet(sheetDescription);
                }

                try
                {
                    // The payload is gzip-compressed; it is fully decompressed into memory and
                    // rewound to the start before Box.ReadBox parses it.
                    using (MemoryStream stream = new MemoryStream(bytes))
                    using (GZipInputStream gzipStream = new GZipInputStream(stream))
                    using (MemoryStream memoryStream = new MemoryStream())
                    {
                        gzipStream.CopyTo(memoryStream);
                        memoryStream.Seek(0, SeekOrigin.Begin);
                        if (trial)
                        {
                            sheetDescription.Sheet = Sheet.Load(Box.ReadBox(memoryStream), true);
                        }
                        else
                        {
                            // Reloading the existing trial Sheet in place means objects that
                            // already hold that instance see the full data.
                            if (sheetDescription.Sheet != null && sheetDescription.Sheet.IsTrial)
                            {
                                /*
                                 * The loaded sheet is still the trial one; reload its data in place.
                                 */
                                sheetDescription.Sheet.Reload(Box.ReadBox(memoryStream));
                            }
                            else
                            {
                                sheetDescription.Sheet = Sheet.Load(Box.ReadBox(memoryStream), false);
                            }
                        }
                    }

                    // The sheet is saved before the null check, so a missing Sheet is also passed
                    // to SaveSheet.
                    await this.SheetRepository.SaveSheet(sheetDescription);
                    if (sheetDescription.Sheet == null)
                    {
                        this.FinishedCallback.Invoke("Sheet not found");
                        return false;
                    }

                    this.FinishedCallback.Invoke(null);
                    return true;
                }
                catch
                {
                    // The message depends on whether a Sheet is set at this point: if set, the
                    // failure is reported as a save failure, otherwise as a download failure.
                    Logger.WriteLine(sheetDescription.Sheet != null ? "Failed to save downloaded sheet" : "Failed to deserialize sheet");
                    this.FinishedCallback.Invoke(sheetDescription.Sheet != null ? "Failed to save sheet" : "Failed to download sheet");
                    return false;
                }
            }
            catch (NotEnoughCoinsException)
            {
                // Starts a check-in so the coin balance is refreshed from the server.
                this.FinishedCallback.Invoke("You don't have enough coins");
                this.CheckIn();
                return false;
            }
        }

        /// <summary>
        /// Always ends with a message, "Rating sent" on success, unlike most methods here, which
        /// pass null on success.
        /// </summary>
        public async Task<bool> RateSheet(SheetDescription sheetDescription, int rating)
        {
            this.ProgressCallback.Invoke("Connecting...", 0, false);

            if (!await this.AssertUserCreated())
            {
                this.FinishedCallback.Invoke("Connection failed");
                return false;
            }

            bool success = await this.CloudInterface.RateSheetAsync(sheetDescription, rating);

            this.FinishedCallback.Invoke(success ? "Rating sent" : "Connection failed");
            return success;
        }

        /// <summary>
        /// An uploaded sheet, or one whose Sheet is null and cannot be loaded locally, gives false
        /// with no callbacks. The song is sent first, and the sheet only after the service has
        /// accepted the song.
        /// </summary>
        public async Task<bool> UploadSheet(SheetDescription sheetDescription)
        {
            if (sheetDescription.Uploaded)
            {
                return false;
            }

            if (sheetDescription.Sheet == null && !this.SheetRepository.LoadLocalSheet(sheetDescription))
            {
                return false;
            }

            this.ProgressCallback.Invoke("Uploading sheet...", 0, false);

            if (!await this.AssertUserCreated())
            {
                this.FinishedCallback.Invoke("Connection failed");
                return false;
            }

            bool songAdded = await CloudInterface.AddSongAsync(sheetDescription.SongBase);
            Logger.WriteLine(songAdded ? "Song added, uplading sheet..." + sheetDescription.SongBase.Id : "Song add failed");
            if (!songAdded)
            {
                this.FinishedCallback.Invoke("Connection failed");
                return false;
            }

            sheetDescription.AuthorName = this.User.Name;

            // The author name is set and the sheet saved locally before its file is read back
            // below.
            await this.SheetRepository.SaveSheet(sheetDescription, true);

            bool sheetAdded;
            // The file is named by the sheet id plus ".sheet". It is copied once into the gzip
            // stream, and Finish writes the gzip trailer so bytes holds a complete archive before
            // ToArray. The same file stream is then rewound and parsed again, so Sheet is reloaded
            // from the saved file.
            using (MemoryStream bytes = new MemoryStream())
            using (GZipOutputStream gzipStream = new GZipOutputStream(bytes))
            using (Stream stream = Storage.GetStorage(StorageType.Local).OpenFile(sheetDescription.Id + ".sheet"))
            {
                stream.CopyTo(gzipStream);
                gzipStream.Finish();

                stream.Seek(0, SeekOrigin.Begin);
                sheetDescription.Sheet = Sheet.Load(Box.ReadBox(stream), false);
                sheetAdded = await CloudInterface.AddSheetAsync(sheetDescription, bytes.ToArray());
            }

            // Uploaded is set and saved only on success, so a failed upload passes the check at
            // the top and can be tried again.
            if (sheetAdded)
            {
                sheetDescription.Uploaded = true;
                await SheetRepository.SaveSheet(sheetDescription);

                Logger.WriteLine("Sheet uploaded " + sheetDescription.Id);

                this.FinishedCallback.Invoke("Succesfully uploaded sheet");
                return true;
            }

            Logger.WriteLine("Sheet upload failed");
            this.FinishedCallback.Invoke("Connection failed");
            return false;
        }

        /// <summary>
        /// Sends no callbacks; a user that cannot be created simply gives false.
        /// </summary>
        public async Task<bool> CreatePlay(SheetDescription sheet, int score, int longestCombo, double percentOfNotesHit, double percentCompleted, TimeSpan delay, Difficulty difficulty)
        {
            if (!await this.AssertUserCreated())
            {
                return false;
            }

            return await this.CloudInterface.CreatePlay(sheet.Id, score, longestCombo, percentOfNotesHit, percentCompleted, delay, difficulty);
        }

        public async Task<bool> CreateShare(SheetDescription sheet)
        {
            if (!await this.AssertUserCreated())
            {
                return false;
            }

            return await this.CloudInterface.Share(sheet.Id);
        }

        /// <summary>
        /// Gives null both when songs are not loaded online and when the service returns nothing;
        /// otherwise the list comes back with songs matched and every entry marked as remote and
        /// uploaded.
        /// </summary>
        public async Task<List<SheetDescription>> GetTopSheets(TopListType type, bool online)
        {
            await this.SongRepository.AssertLoaded(online);

            if (this.SongRepository.OnlineLoadState == LoadState.LoadedOnline)
            {
                List<SheetDescription> topSheets = await this.CloudInterface.GetSheetTopListAsync(type);
                if (topSheets != null)
                {
                    await this.FindSongsForSheets(topSheets, true);

                    foreach (SheetDescription topSheet in topSheets)
                    {
                        topSheet.SheetType = SheetType.Remote;
                        topSheet.Uploaded = true;
                    }

                    return topSheets;
                }
            }

            return null;
        }

        /// <summary>
        /// For each local song whose MatchingSongs has a sheet's SongBase id, the score is recorded
        /// the other way round on the sheet. Example: local song L with MatchingSongs {R: 0.9} and
        /// a sheet whose SongBase id is R gives sheet.SongBase.MatchingSongs[L] = 0.9. Assigning
        /// through the indexer overwrites an earlier score for the same song. The work grows with
        /// local songs times sheets.
        /// </summary>
        public async Task FindSongsForSheets(List<SheetDescription> sheetDescriptions, bool online)
        {
            await this.SongRepository.AssertLoaded(online);

            foreach (var album in this.SongRepository.LocalAlbums)
            {
                foreach (SongDescription songDescription in album.Value)
                {
                    foreach (SheetDescription sheetDescription in sheetDescriptions)
                    {
                        float score;
                        if (songDescription.MatchingSongs.TryGetValue(sheetDescription.SongBase.Id, out score))
                        {
                            sheetDescription.SongBase.MatchingSongs[songDescription.Id] = score;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// An empty receipt is replaced with "none" so the service always gets a non-empty value. A
        /// true result marks the product fulfilled, and false leaves it unchanged. A rejection
        /// clears the purchase flags and the receipt, then starts a check-in so the owned state is
        /// refreshed from the server.
        /// </summary>
        private async Task<bool> CreateTransaction(InAppProduct product)
        {
            string store = "Google Play";
            if (string.IsNullOrEmpty(product.Receipt))
            {
                product.Receipt = "none";
            }

            try
            {
                bool result = await this.CloudInterface.CreateTransactionAsync(product.ProductId, product.Receipt, store);
                if (result)
                {
                    product.Fulfilled = true;
                }

                return result;
            }
            catch (TransactionRejecedException)
            {
                product.Purchased = false;
                product.Fulfilled = false;
                product.Receipt = "";
                this.CheckIn();
                return false;
            }
        }

        /// <summary>
        /// An already fulfilled product returns true with no callbacks. The result is read from
        /// product.Fulfilled, which CreateTransaction sets only when the service accepts the
        /// transaction.
        /// </summary>
        public async Task<bool> TryFulfillAsync(InAppProduct product)
        {
            if (product.Fulfilled)
            {
                return true;
            }

            this.ProgressCallback.Invoke("Connecting...", 0, false);

            if (!await this.AssertUserCreated())
            {
                this.FinishedCallback.Invoke("Connection failed");
                return false;
            }

            await this.CreateTransaction(product);

            this.FinishedCallback.Invoke(product.Fulfilled ? null : "Connection failed");
            return product.Fulfilled;
        }

        /// <summary>
        /// Bonus coins are added and the bonus time set only after the server accepts the
        /// transaction. The time uses UTC, matching the value stored by UpdateUser.
        /// </summary>
        public async Task<bool> TryFulfillDailyBonus()
        {
            bool fulfilled = await TryFulfillAsync(new InAppProduct("dailylogin", "", "", "", InAppProductType.Consumable));

            if (fulfilled)
            {
                this.Monetization.RewardBonus("dailylogin");
                this.Monetization.LastBonusTime = DateTime.UtcNow;
            }

            return fulfilled;
        }

        /// <summary>
        /// The durable product is recorded as owned and rewarded only after the server accepts it,
        /// the same shape UpdateUser uses for products from the check-in.
        /// </summary>
        public async Task<bool> TryFulfillSocialBonus(string productId)
        {
            InAppProduct product = new InAppProduct(productId, "", "", "", InAppProductType.Durable);

            bool fulfilled = await TryFulfillAsync(product);

            if (fulfilled)
            {
                product.Purchased = true;
                product.Fulfilled = true;
                this.Monetization.AddProduct(product);
                this.Monetization.RewardBonus(product.ProductId);
            }

            return fulfilled;
        }

        public async Task<List<MessageOfTheDay>> GetMessages()
        {
            return await this.CloudInterface.GetMessages();
        }

        /// <summary>
        /// Each FeaturedSong gets its album's name and is appended to that album's Songs, so the
        /// album lists both views of the same songs. A null reply from the service is passed on as
        /// null.
        /// </summary>
        internal async Task<List<FeaturedAlbum>> GetFeaturedAlbums()
        {
            List<FeaturedAlbum> featuredAlbums = await this.CloudInterface.GetFeaturedAlbums();
            if (featuredAlbums != null)
            {
                foreach (FeaturedAlbum featuredAlbum in featuredAlbums)
                {
                    foreach (FeaturedSong featuredSong in featuredAlbum.FeaturedSongs)
                    {
                        featuredSong.Album = featuredAlbum.Name;
                        featuredAlbum.Songs.Add(featuredSong);
                    }
                }

                return featuredAlbums;
            }

            return null;
        }

        internal async Task<SongPage> GetAllSongs(DateTime timestamp, int page)
        {
            return await this.CloudInterface.GetAllSongsAsync(timestamp, page);
        }

        /// <summary>
        /// Checks in first when that has not happened yet, because the stored referral code comes
        /// from the check-in response. A new code is requested only when none is stored. Success
        /// ends with FinishedCallback(null), also when no network call was needed.
        /// </summary>
        public async Task<bool> GetReferralCode()
        {
            if (!this.Monetization.CheckedIn)
            {
                this.ProgressCallback.Invoke("Connecting...", 0, true);
                bool checkinSuccess = await this.CheckIn();
                if (!checkinSuccess)
                {
                    this.FinishedCallback.Invoke("Connection failed");
                    return false;
                }
            }

            if (string.IsNullOrEmpty(this.Monetization.ReferralCode))
            {
                this.ProgressCallback.Invoke("Connecting...", 0, true);
                string code = await this.CloudInterface.CreateReferral();
                if (code == null)
                {
                    this.FinishedCallback.Invoke("Connection failed");
                    return false;
                }

                this.Monetization.ReferralCode = code;
            }

            this.FinishedCallback.Invoke(null);
            return true;
        }

        /// <summary>
        /// The user's own code is compared case-insensitively and rejected locally with no server
        /// call.
        /// </summary>
        public async Task<bool> EnterReferralCode(string code)
        {
            if (!this.Monetization.CheckedIn)
            {
                this.ProgressCallback.Invoke("Connecting...", 0, true);
                bool checkinSuccess = await this.CheckIn();
                if (!checkinSuccess)
                {
                    this.FinishedCallback.Invoke("Connection failed");
                    return false;
                }
            }

            if (code.Equals(this.Monetization.ReferralCode, StringComparison.OrdinalIgnoreCase))
            {
                this.FinishedCallback.Invoke(null);
                throw new ArgumentException("Nice try :)\r\n\r\nHere is a coin for your effort: " + '\u0080');
            }

            this.ProgressCallback.Invoke("Connecting...", 0, false);
            ReferralResult response = await this.CloudInterface.MakeReferral(code);

            // The progress display is closed before the switch, so the thrown messages can be
            // shown by the caller. Ok also adds the referral bonus locally; Settings is available
            // because the check-in above sets it before CheckedIn.
            this.FinishedCallback.Invoke(null);
            switch (response)
            {
                case ReferralResult.Invalid:
                    throw new ArgumentException("You cannot use this referral code.");
                case ReferralResult.NotFound:
                    throw new ArgumentException("This referral code was not found.");
                case ReferralResult.Ok:
                    this.Monetization.Referred = true;
                    this.Monetization.Coins += this.Monetization.Settings.ReferralInvitedBonus;
                    return true;
                case ReferralResult.ConnectionFailed:
                default:
                    return false;
            }
        }

        /// <summary>
        /// Returns null both when the user cannot be created and when the login request fails, and
        /// the caller sees "Connection failed" in either case.
        /// </summary>
        public async Task<FacebookLoginResponse> FacebookLogin(string token, bool force)
        {
            this.ProgressCallback.Invoke("Connecting...", 0, false);

            if (!await this.AssertUserCreated())
            {
                this.FinishedCallback.Invoke("Connection failed");
                return null;
            }

            FacebookLoginResponse response = await this.CloudInterface.FacebookLogin(token, force);

            this.FinishedCallback.Invoke(response == null ? "Connection failed" : null);
            return response;
        }

        public void AbortAll()
        {
            this.CloudInterface.AbortAll();
        }
    }
}
