/*
 * Wraps a REST game server behind async methods for songs, sheets, ratings, plays, users,
 * leaderboards, purchases and referrals, all scoped to one user. Each method builds a RestRequest
 * and sends it through ExecuteTaskAsync, which gets the shared client from CreateRequest;
 * CreateRequest adds the user id header and a fresh random parameter. AssertResponse then turns
 * the status code into success or failure, logs it, and on 403 clears UpToDate and raises
 * UpdateRequired. Most data methods return null or false on failure, while some check specific
 * status codes first and throw or return a result enum.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using PrinoZa.Entities;
using DalviLia.Framework;

namespace PrinoZa.WebServices
{
    /// <summary>
    /// Holds one lazily created RestClient and one replaceable cancellation source; both are reused
    /// by every request this instance makes.
    /// </summary>
    public class CloudInterface
    {
        // The server's address; PRINOZA_SERVER_URL overrides it.
        private static readonly string BaseUrl = Environment.GetEnvironmentVariable("PRINOZA_SERVER_URL") ?? "https://repo.service.example";
        /// <summary>
        /// Sent as the apiversion default header, but it is read only when the client is first
        /// created, so changing it after the first request has no effect on that client.
        /// </summary>
        public string ApiVersion = "4.1";
        /// <summary>
        /// Null until the first request; CreateRequest builds it once and reuses it for every later
        /// request.
        /// </summary>
        private RestClient restClient;
        public Entities.User User { get; private set; }
        /// <summary>
        /// Starts true in the constructor and is set to false by AssertResponse on a 403; no code
        /// in this class sets it back to true.
        /// </summary>
        public bool UpToDate { get; private set; }
        public event EventHandler UpdateRequired;

        /// <summary>
        /// Only GET requests receive this token, so cancelling it does not stop POST or PUT
        /// requests.
        /// </summary>
        private CancellationTokenSource cancel = new CancellationTokenSource();

        public CloudInterface(Entities.User user)
        {
            User = user;
            UpToDate = true;
        }

        /// <summary>
        /// Cancels every GET still waiting on the current token, then swaps in a new source so
        /// requests started afterwards are not already cancelled.
        /// </summary>
        public void AbortAll()
        {
            cancel.Cancel();
            cancel = new CancellationTokenSource();
        }

        public async Task<SongPage> GetAllSongsAsync(DateTime timestamp, int page)
        {

            var request = new RestRequest("songs", HttpMethod.Get);
            // Sends only the date part followed by a literal 'T' with no time, so the time of day
            // in timestamp is dropped.
            request.AddParameter("lastUpdate", timestamp.ToString("yyyy-MM-dd") + 'T');
            request.AddParameter("page", page);

            var response = await ExecuteTaskAsync<SongPage>(request);

            // On any status other than 200 or 201 the caller gets null rather than an exception.
            if (!AssertResponse(response)) return null;

            return await response.GetData();
        }

        /// <summary>
        /// Returns true only for a 200 or 201 response; the song's artist, title, duration and id
        /// go as form parameters.
        /// </summary>
        public async Task<bool> AddSongAsync(SongBase song)
        {

            var request = new RestRequest("songs", HttpMethod.Post);
            request.AddParameter("artist", song.Artist);
            request.AddParameter("title", song.Title);
            request.AddParameter("duration", song.Duration);
            request.AddParameter("albumID", Guid.Empty);
            request.AddParameter("sheetIDs", "blabla");
            request.AddParameter("RowKey", song.Id);

            var response = await ExecuteTaskAsync(request);

            return AssertResponse(response);
        }

        /// <summary>
        /// On success, copies the server's new average rating and count into the passed
        /// sheetDescription, so the caller's object changes in place.
        /// </summary>
        public async Task<bool> RateSheetAsync(SheetDescription sheetDescription, int rating)
        {

            var request = new RestRequest("sheets/{id}/ratings", HttpMethod.Post);
            request.AddUrlSegment("id", sheetDescription.Id.ToString());
            request.AddParameter("rating", rating);

            var response = await ExecuteTaskAsync<UpdatedRating>(request);

            if (!AssertResponse(response)) return false;

            var data = await response.GetData();

            // The argument object is changed only after a successful response; on failure it keeps
            // its old values.
            sheetDescription.Rating = data.Rating;
            sheetDescription.RatingCount = data.RatingCount;

            return true;
        }

        public async Task<SheetDescription> GetSheetAsync(Guid sheetID)
        {
            var request = new RestRequest("sheets/{id}", HttpMethod.Get);
            request.AddUrlSegment("id", sheetID.ToString());
            var response = await ExecuteTaskAsync<SheetDescription>(request);

            if (!AssertResponse(response)) return null;

            return await response.GetData();
        }

        /// <summary>
        /// Maps the list type to a server path before any request is made, so an unknown value
        /// throws without touching the network.
        /// </summary>
        public async Task<List<SheetDescription>> GetSheetTopListAsync(TopListType listType)
        {
            // The leading slash differs from most other paths in this class, which are written
            // without one.
            string entryPoint = "/recommendations/";
            switch (listType)
            {
                case TopListType.Featured:
                    entryPoint += "prinozateam";
                    break;
                case TopListType.BestRated:
                    entryPoint += "bestrated";
                    break;
                case TopListType.MostPlayed:
                    entryPoint += "mostplayed";
                    break;
                case TopListType.Recent:
                    entryPoint += "latest";
                    break;
                default:
                    throw new ArgumentOutOfRangeException("listType");
            }
            var request = new RestRequest(entryPoint, HttpMethod.Get);
            var response = await ExecuteTaskAsync<List<SheetDescription>>(request);

            if (!AssertResponse(response)) return null;

            return await response.GetData();
        }

        /// <summary>
        /// Picks the trial or full raw-binary endpoint from the trial flag and returns the body
        /// bytes, or null on a failed response.
        /// </summary>
        public async Task<byte[]> GetBinarySheetUsingRawAsync(Guid sheetID, bool trial)
        {

            string entryPoint = "sheets/{id}/{trial}";
            var request = new RestRequest(entryPoint, HttpMethod.Get);
            request.AddUrlSegment("id", sheetID.ToString());
            request.AddUrlSegment("trial", trial ? "trialbinsheetraw" : "binsheetraw");
            var response = await ExecuteTaskAsync(request);

            // Checked before AssertResponse because AssertResponse would just return false and the
            // reason would be lost; a 400 here becomes NotEnoughCoinsException.
            if (response != null && (int)response.StatusCode == 400)
            {
                throw new NotEnoughCoinsException();
            }

            if (!AssertResponse(response)) return null;

            return await response.GetRawBytes();
        }

        /// <summary>
        /// The sheet binary goes as a Base64 string form parameter, so null bytes makes
        /// Convert.ToBase64String throw before any request is sent.
        /// </summary>
        public async Task<bool> AddSheetAsync(SheetDescription sheetDescription, byte[] bytes)
        {
            var request = new RestRequest("sheets", HttpMethod.Post);
            request.AddParameter("RowKey", sheetDescription.Id);
            request.AddParameter("songId", sheetDescription.SongBase.Id);
            request.AddParameter("BINSheet", Convert.ToBase64String(bytes));
            request.AddParameter("delay", sheetDescription.Delay);
            var response = await ExecuteTaskAsync(request);

            if (!AssertResponse(response)) return false;

            return true;
        }

        public async Task<List<SheetDescription>> GetSheetsForSongAsync(Guid songID)
        {

            var request = new RestRequest("songs/{id}/sheets", HttpMethod.Get);
            request.AddUrlSegment("id", songID.ToString());
            var response = await ExecuteTaskAsync<List<SheetDescription>>(request);

            if (!AssertResponse(response)) return null;

            return await response.GetData();
        }

        /// <summary>
        /// Records one play of a sheet; every score figure is sent as a form parameter and the
        /// result is only success or failure.
        /// </summary>
        public async Task<bool> CreatePlay(Guid sheetId, int score, int longestCombo, double percentOfNotesHit, double percentCompleted, TimeSpan delay, Difficulty difficulty)
        {
            var request = new RestRequest("sheets/{id}/plays", HttpMethod.Post);
            request.AddUrlSegment("id", sheetId.ToString());
            request.AddParameter("score", score);
            request.AddParameter("longestCombo", longestCombo);
            request.AddParameter("percentOfNotesHit", percentOfNotesHit);
            request.AddParameter("percentCompleted", percentCompleted);
            request.AddParameter("delay", delay);
            // Shifts the enum to a one-based value: a Difficulty whose underlying value is 0 is
            // sent as 1, and 2 is sent as 3.
            request.AddParameter("difficulty", Convert.ToInt32(difficulty) + 1);

            var response = await ExecuteTaskAsync(request);

            return AssertResponse(response);
        }

        public async Task<bool> CreateUserAsync(Entities.User user)
        {
            // Posts with no body; the new user is identified only by the id in the URL.
            var request = new RestRequest("users/{id}", HttpMethod.Post);
            request.AddUrlSegment("id", user.Id.ToString());
            var response = await ExecuteTaskAsync(request);

            return AssertResponse(response);
        }

        /// <summary>
        /// Uses the id of the User given to the constructor, not a parameter, unlike
        /// CreateUserAsync.
        /// </summary>
        public async Task<CheckInResponse> CheckIn()
        {
            var request = new RestRequest("/users/{id}/checkin", HttpMethod.Post);
            request.AddUrlSegment("id", User.Id.ToString());
            var response = await ExecuteTaskAsync<CheckInResponse>(request);

            if (!AssertResponse(response)) return null;

            return await response.GetData();
                
        }

        public async Task<FacebookLoginResponse> FacebookLogin(string token, bool force)
        {
            var request = new RestRequest("/users/{id}/facebook", HttpMethod.Post);
            request.AddUrlSegment("id", User.Id.ToString());
            request.AddParameter("token", token);
            request.AddParameter("force", force);
            var response = await ExecuteTaskAsync<FacebookLoginResponse>(request);

            if (!AssertResponse(response)) return null;

            return await response.GetData();

        }

        /// <summary>
        /// Renames the current user; 409 and 400 are turned into exceptions before the generic
        /// status check.
        /// </summary>
        public async Task<bool> UpdateUser(string username)
        {
            var request = new RestRequest("users/{id}", HttpMethod.Put);
            request.AddUrlSegment("id", User.Id.ToString());
            request.AddParameter("username", username);
            var response = await ExecuteTaskAsync(request);

            if (response != null)
            {
                // A 409 is taken as a clash with an existing username and surfaces as
                // UsernameTakenException.
                if ((int)response.StatusCode == 409) throw new UsernameTakenException();
                // A 400 surfaces as ArgumentException with no message.
                if ((int)response.StatusCode == 400) throw new ArgumentException();
            }

            return AssertResponse(response);
        }

        public async Task<List<FeaturedAlbum>> GetFeaturedAlbums()
        {
            var request = new RestRequest("featured/albums", HttpMethod.Get);
            var response = await ExecuteTaskAsync<List<FeaturedAlbum>>(request);

            if (!AssertResponse(response)) return null;

            return await response.GetData();
        }

        public async Task<bool> Share(Guid sheetId)
        {
            var request = new RestRequest("sheets/{id}/shares", HttpMethod.Post);
            request.AddUrlSegment("id", sheetId.ToString());
            var response = await ExecuteTaskAsync(request);

            return AssertResponse(response);
        }

        public async Task<PurchaseSettings> GetPurchaseSettings()
        {
            var request = new RestRequest("system/purchasesettings", HttpMethod.Get);
            var response = await ExecuteTaskAsync<PurchaseSettings>(request);

            if (!AssertResponse(response)) return null;

            return await response.GetData();
        }

        public async Task<bool> CreateTransactionAsync(string productId, string receipt, string platform)
        {
            var request = new RestRequest("transactions", HttpMethod.Post);
            request.AddParameter("productId", productId);
            request.AddParameter("transactionXML", receipt);
            request.AddParameter("platform", platform);

            var response = await ExecuteTaskAsync(request);

            // A 400 means the server rejected the receipt, and it is thrown instead of being
            // folded into a false result.
            if (response != null && (int)response.StatusCode == 400)
            {
                throw new TransactionRejecedException();
            }

            return AssertResponse(response);
        }

        public async Task<List<MessageOfTheDay>> GetMessages()
        {
            var request = new RestRequest("system/messages", HttpMethod.Get);
            var response = await ExecuteTaskAsync<List<MessageOfTheDay>>(request);

            if (!AssertResponse(response)) return null;

            return await response.GetData();
        }

        public async Task<List<LeaderboardEntry>> GetScores(Guid sheetId, int difficulty)
        {
            // Both the sheet id and the difficulty go in the path; the difficulty is formatted
            // with the invariant culture so the digits do not depend on the current locale.
            var request = new RestRequest("scores/{sheetId}/{difficulty}", HttpMethod.Get);
            request.AddUrlSegment("sheetId", sheetId.ToString());
            request.AddUrlSegment("difficulty", difficulty.ToString(CultureInfo.InvariantCulture));
            var response = await ExecuteTaskAsync<List<LeaderboardEntry>>(request);

            if (!AssertResponse(response)) return null;

            return await response.GetData();
        }

        /// <summary>
        /// Posts a score and reports whether it became the stored best, based on which success code
        /// comes back.
        /// </summary>
        public async Task<LeaderboardResult> AddScore(Guid sheetId, int difficulty, int score)
        {
            var request = new RestRequest("scores/{sheetId}/{difficulty}", HttpMethod.Post);
            request.AddUrlSegment("sheetId", sheetId.ToString());
            request.AddUrlSegment("difficulty", difficulty.ToString(CultureInfo.InvariantCulture));
            request.AddParameter("score", score.ToString(CultureInfo.InvariantCulture));
            var response = await ExecuteTaskAsync(request);

            // Every non-success status, including 403 and 408, is reported as ConnectionFailed.
            if (!AssertResponse(response)) return LeaderboardResult.ConnectionFailed;

            // Both 200 and 201 pass AssertResponse; 201 gives NewHighscore and 200 gives
            // PreviousHighscore.
            if ((int)response.StatusCode == 201) return LeaderboardResult.NewHighscore;

            return LeaderboardResult.PreviousHighscore;
        }

        /// <summary>
        /// Fetches a referral code with a GET and returns only its ReferralCode string, or null on
        /// failure.
        /// </summary>
        public async Task<string> CreateReferral()
        {
            var request = new RestRequest("referral", HttpMethod.Get);
            var response = await ExecuteTaskAsync<Referral>(request);

            if (!AssertResponse(response)) return null;

            return (await response.GetData()).ReferralCode;
        }

        /// <summary>
        /// Runs AssertResponse first, so a 403 still raises UpdateRequired before the result is
        /// chosen.
        /// </summary>
        public async Task<ReferralResult> MakeReferral(string referralCode)
        {
            var request = new RestRequest("referral/{code}", HttpMethod.Post);
            request.AddUrlSegment("code", referralCode);
            var response = await ExecuteTaskAsync(request);

            if (AssertResponse(response)) return ReferralResult.Ok;

            // After a failed response, 400 gives Invalid and 404 gives NotFound; any other failing
            // status, such as 408 or 500, gives ConnectionFailed.
            if ((int)response.StatusCode == 400) return ReferralResult.Invalid;

            if ((int)response.StatusCode == 404) return ReferralResult.NotFound;

            return ReferralResult.ConnectionFailed;
        }

        /// <summary>
        /// Returns the shared client and, as a side effect, adds the per-request user header and
        /// random parameter, so every send path must call it exactly once per request.
        /// </summary>
        private RestClient CreateRequest(RestRequest request)
        {
            if (restClient == null)
            {
                // The default headers are added only here, when the client is first built, so they
                // are never added twice.
                restClient = new RestClient(BaseUrl, 60000);
                restClient.AddDefaultHeader("Accept-Encoding", "gzip,deflate");
                restClient.AddDefaultHeader("apiversion", ApiVersion);
            }

            // Read from User on each call, so every request carries the current user's id.
            request.AddHeader("userId", User.Id.ToString());
            // Puts a new Guid at the front of the parameter list, so no two requests have the same
            // parameters even when their other values match.
            request.Parameters.Insert(0, new KeyValuePair<string, string>("random", Guid.NewGuid().ToString()));

            return restClient;
        }

        /// <summary>
        /// Only GET requests get the cancellation token; other methods run without it, so AbortAll
        /// never interrupts them.
        /// </summary>
        private async Task<RestResponse> ExecuteTaskAsync(RestRequest request)
        {
            if (request.Method == HttpMethod.Get)
            {
                return await CreateRequest(request).Execute(request, cancel.Token);
            }
            return await CreateRequest(request).Execute(request);
        }

        /// <summary>
        /// Same dispatch as the untyped overload, but returns a typed response whose body the
        /// callers read through GetData.
        /// </summary>
        private async Task<RestResponse<T>> ExecuteTaskAsync<T>(RestRequest request)
            where T : new()
        {
            if (request.Method == HttpMethod.Get)
            {
                return await CreateRequest(request).Execute<T>(request, cancel.Token);
            }
            return await CreateRequest(request).Execute<T>(request);
        }

        /// <summary>
        /// Treats only 200 and 201 as success; every other code is logged and returns false, and
        /// 403 also changes UpToDate. The caller name is filled in by the compiler for the log
        /// prefix.
        /// </summary>
        private bool AssertResponse(RestResponse response, [CallerMemberName]string caller = null)
        {
            if ((int)response.StatusCode == 201 || (int)response.StatusCode == 200)
            {
                Logger.WriteLine("[" + caller + "] Success: " + response.StatusCode);
                return true;
            } 
            if ((int)response.StatusCode == 408)
            {
                Logger.WriteLine("[" + caller + "] Request timeout");
                return false;
            }
            // A 403 is treated as an update signal: it clears UpToDate and raises UpdateRequired
            // each time it occurs, before returning false.
            if ((int)response.StatusCode == 403) //update
            {
                UpToDate = false;
                if (UpdateRequired != null)
                {
                    UpdateRequired(this, EventArgs.Empty);
                }
                
                Logger.WriteLine("[" + caller + "] Update required: " + response.StatusCode);
                return false;
            }
            // Blocks on the response body so the error text can be added to the log line.
            Logger.WriteLine("[" + caller + "] Error " + response.StatusCode + ":" + response.GetContent().Result);
            return false;
        }

    }
}
