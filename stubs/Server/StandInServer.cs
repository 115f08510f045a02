// Stand-in for the game's server, the music store search (iTunes Search API form), the image proxy
// and the analytics collector: one plain HTTP server on 127.0.0.1 that answers every request the
// client makes (CloudInterface, LeaderboardRepository, the caches) in the shape the client reads. State is in memory only.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Xml;

namespace PrinoZa.Server
{
    /// <summary>
    /// Answers every route from the in-memory State and the assembly's embedded files, one request
    /// per thread-pool task, with routing run under State.Lock so that handlers never overlap; the
    /// store search and the image proxy reach no outside service.
    /// </summary>
    public class StandInServer : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        readonly CancellationTokenSource stop = new CancellationTokenSource();
        Task loop;

        public int Port { get; private set; }

        /// <summary>http://127.0.0.1:port, without a trailing slash.</summary>
        public string BaseUrl { get { return "http://127.0.0.1:" + Port; } }

        public State State { get; private set; }

        /// <summary>Requests whose apiversion header is older than this get 403 (update required).</summary>
        public Version MinApiVersion { get; set; }

        /// <summary>While true the game's server answers 503 to everything (an outage).</summary>
        public bool Unavailable { get; set; }

        /// <summary>When set, the clock the daily bonus goes by.</summary>
        public Func<DateTime> Clock { get; set; }

        static readonly JsonSerializerOptions Json = new JsonSerializerOptions
        {
            PropertyNamingPolicy = null,
            Converters = { new XsdTimeSpanConverter() }
        };

        /// <param name="port">0 picks a free port.</param>
        public StandInServer(int port = 0, bool seed = true)
        {
            Port = port == 0 ? FreePort() : port;
            MinApiVersion = new Version(4, 1);
            Clock = () => DateTime.UtcNow;
            State = new State();
            if (seed)
                Seed.Fill(State, BaseUrl);
            listener.Prefixes.Add(BaseUrl + "/");
        }

        public static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public void Start()
        {
            listener.Start();
            loop = Task.Run(Loop);
        }

        public void Dispose()
        {
            stop.Cancel();
            try { listener.Stop(); listener.Close(); } catch { }
        }

        async Task Loop()
        {
            while (!stop.IsCancellationRequested)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync();
                }
                catch
                {
                    if (stop.IsCancellationRequested) return;
                    continue;
                }
                _ = Task.Run(() => Serve(context));
            }
        }

        void Serve(HttpListenerContext context)
        {
            var request = context.Request;
            var response = context.Response;
            Reply reply;
            try
            {
                NameValueCollection form = HttpUtility.ParseQueryString(request.Url.Query);
                string body = "";
                if (request.HasEntityBody)
                {
                    using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                        body = reader.ReadToEnd();
                    if ((request.ContentType ?? "").StartsWith("application/x-www-form-urlencoded", StringComparison.OrdinalIgnoreCase))
                        form.Add(HttpUtility.ParseQueryString(body));
                }
                string[] path = request.Url.AbsolutePath.Trim('/').Split('/', StringSplitOptions.RemoveEmptyEntries)
                    .Select(Uri.UnescapeDataString).ToArray();
                lock (State.Lock)
                    reply = Route(request, request.HttpMethod.ToUpperInvariant(), path, form, body);
            }
            catch (Exception e)
            {
                reply = Text(500, e.ToString());
            }
            Console.WriteLine("[stand-in server] " + request.HttpMethod + " " + request.Url.PathAndQuery + " -> " + reply.Status);
            try
            {
                response.StatusCode = reply.Status;
                response.ContentType = reply.ContentType;
                response.ContentLength64 = reply.Body.Length;
                response.OutputStream.Write(reply.Body, 0, reply.Body.Length);
                response.Close();
            }
            catch
            {
            }
        }

        class Reply
        {
            public int Status;
            public string ContentType;
            public byte[] Body;
        }

        static Reply Status(int status)
        {
            return Text(status, "");
        }

        static Reply Text(int status, string text, string contentType = "text/plain; charset=utf-8")
        {
            return new Reply { Status = status, ContentType = contentType, Body = Encoding.UTF8.GetBytes(text) };
        }

        static Reply JsonReply(object value, int status = 200)
        {
            return new Reply { Status = status, ContentType = "application/json; charset=utf-8", Body = JsonSerializer.SerializeToUtf8Bytes(value, value.GetType(), Json) };
        }

        static Reply Bytes(byte[] bytes, string contentType)
        {
            return new Reply { Status = 200, ContentType = contentType, Body = bytes };
        }

        static Reply FromOutcome(Outcome outcome)
        {
            switch (outcome)
            {
                case Outcome.Ok: return Status(200);
                case Outcome.Created: return Status(201);
                case Outcome.NotFound: return Status(404);
                case Outcome.Conflict: return Status(409);
                default: return Status(400);
            }
        }

        static bool Is(string[] path, params string[] pattern)
        {
            if (path.Length != pattern.Length) return false;
            for (int i = 0; i < path.Length; i++)
                if (pattern[i] != "*" && !string.Equals(path[i], pattern[i], StringComparison.OrdinalIgnoreCase))
                    return false;
            return true;
        }

        Reply Route(HttpListenerRequest request, string method, string[] path, NameValueCollection form, string body)
        {
            string first = path.Length > 0 ? path[0].ToLowerInvariant() : "";

            // The outside services and the files.
            switch (first)
            {
                case "":
                    return Text(200, "PrinoZa stand-in server (not the game's real server).");
                case "files":
                    return path.Length == 2 ? File(path[1]) : Status(404);
                case "search":
                    return Search(form["term"], form["limit"]);
                case "store":
                    return Text(200, "<html><body>Stand-in music store: track " + WebUtility.HtmlEncode(string.Join("/", path.Skip(1))) + "</body></html>", "text/html; charset=utf-8");
                case "collect":
                case "batch":
                case "mp":
                case "r":
                    State.AnalyticsHits.Add(method + " " + request.Url.PathAndQuery + (body.Length > 0 ? " " + body : ""));
                    return Status(200);
                case "hits":
                    return JsonReply(State.AnalyticsHits.ToList());
            }
            if (path.Any(p => p.Equals("proxy", StringComparison.OrdinalIgnoreCase)))
                return Proxy(form["url"]);

            // The game's server.
            if (Unavailable)
                return Status(503);
            string apiVersion = request.Headers["apiversion"];
            Version version;
            if (apiVersion != null && (!Version.TryParse(apiVersion, out version) || version < MinApiVersion))
                return Status(403);

            Guid userId;
            Guid.TryParse(request.Headers["userId"], out userId);
            Guid id;
            DateTime now = Clock();

            if (method == "GET" && Is(path, "songs"))
            {
                DateTime lastUpdate;
                if (!DateTime.TryParseExact((form["lastUpdate"] ?? "").TrimEnd('T'), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out lastUpdate))
                    lastUpdate = DateTime.MinValue;
                int page;
                int.TryParse(form["page"], out page);
                return JsonReply(State.SongPage(lastUpdate, Math.Max(0, page)));
            }
            if (method == "POST" && Is(path, "songs"))
            {
                TimeSpan duration;
                if (!Guid.TryParse(form["RowKey"], out id) || !TimeSpan.TryParse(form["duration"], CultureInfo.InvariantCulture, out duration))
                    return Status(400);
                bool known = State.Songs.ContainsKey(id);
                State.AddSong(id, form["artist"], form["title"], known ? State.Songs[id].Album : null, duration, now);
                return Status(known ? 200 : 201);
            }
            if (method == "GET" && Is(path, "songs", "*", "sheets"))
            {
                if (!Guid.TryParse(path[1], out id)) return Status(400);
                return JsonReply(State.Sheets.Values.Where(s => s.SongId == id).OrderByDescending(s => s.Featured).ThenByDescending(s => s.Rating).Select(State.Describe).ToList());
            }
            if (method == "POST" && Is(path, "sheets"))
            {
                TimeSpan delay;
                Guid songId;
                byte[] gzip;
                if (!Guid.TryParse(form["RowKey"], out id) || !Guid.TryParse(form["songId"], out songId))
                    return Status(400);
                if (!State.Songs.ContainsKey(songId))
                    return Status(400);
                try { gzip = Convert.FromBase64String(form["BINSheet"] ?? ""); State.Trial(gzip); }
                catch { return Status(400); }
                TimeSpan.TryParse(form["delay"], CultureInfo.InvariantCulture, out delay);
                var user = State.GetOrCreateUser(userId);
                SheetRecord sheet;
                bool known = State.Sheets.TryGetValue(id, out sheet);
                if (known && sheet.AuthorId != user.Id)
                    return Status(409);
                if (!known)
                    State.Sheets[id] = sheet = new SheetRecord { Id = id, Created = now };
                sheet.SongId = songId;
                sheet.AuthorId = user.Id;
                sheet.AuthorName = user.Name;
                sheet.Delay = delay;
                sheet.GzipSheet = gzip;
                return Status(known ? 200 : 201);
            }
            if (path.Length >= 2 && path[0].Equals("sheets", StringComparison.OrdinalIgnoreCase))
            {
                SheetRecord sheet;
                if (!Guid.TryParse(path[1], out id) || !State.Sheets.TryGetValue(id, out sheet))
                    return Status(404);
                var user = State.GetOrCreateUser(userId);
                if (method == "GET" && path.Length == 2)
                    return JsonReply(State.Describe(sheet));
                if (method == "GET" && Is(path, "sheets", "*", "binsheetraw"))
                {
                    // 400: the coins do not cover the price.
                    if (!State.BuySheet(user, sheet)) return Status(400);
                    return Bytes(sheet.GzipSheet, "application/octet-stream");
                }
                if (method == "GET" && Is(path, "sheets", "*", "trialbinsheetraw"))
                    return Bytes(State.Trial(sheet.GzipSheet), "application/octet-stream");
                if (method == "POST" && Is(path, "sheets", "*", "ratings"))
                {
                    int rating;
                    if (!int.TryParse(form["rating"], out rating)) return Status(400);
                    State.Rate(user, sheet, rating);
                    return JsonReply(new { Rating = sheet.Rating, RatingCount = sheet.RatingCount }, 201);
                }
                if (method == "POST" && Is(path, "sheets", "*", "plays"))
                {
                    int score, combo, difficulty;
                    int.TryParse(form["score"], out score);
                    int.TryParse(form["longestCombo"], out combo);
                    int.TryParse(form["difficulty"], out difficulty);
                    sheet.PlayCount++;
                    State.Plays.Add(new PlayRecord
                    {
                        UserId = user.Id, SheetId = id, Score = score, LongestCombo = combo, Difficulty = difficulty,
                        PercentOfNotesHit = form["percentOfNotesHit"], PercentCompleted = form["percentCompleted"],
                        Delay = form["delay"], Date = now
                    });
                    return Status(201);
                }
                if (method == "POST" && Is(path, "sheets", "*", "shares"))
                {
                    sheet.ShareCount++;
                    return Status(201);
                }
                return Status(404);
            }
            if (method == "GET" && Is(path, "recommendations", "*"))
            {
                var list = State.TopList(path[1].ToLowerInvariant());
                return list == null ? Status(404) : JsonReply(list);
            }
            if (path.Length >= 2 && path[0].Equals("users", StringComparison.OrdinalIgnoreCase))
            {
                if (!Guid.TryParse(path[1], out id)) return Status(400);
                bool created;
                var user = State.GetOrCreateUser(id, out created);
                if (method == "POST" && path.Length == 2)
                    return Status(created ? 201 : 200);
                if (method == "PUT" && path.Length == 2)
                    return FromOutcome(State.ChangeName(user, form["username"]));
                if (method == "POST" && Is(path, "users", "*", "checkin"))
                {
                    return JsonReply(new
                    {
                        NickName = user.Name,
                        Coins = user.Coins,
                        Products = State.KeptProductsOf(user),
                        LastDailyBonusDate = user.LastDailyBonus,
                        Sheets = user.Sheets.ToList(),
                        ReferralCode = user.ReferralCode,
                        Referred = user.Referred,
                        FacebookConnected = user.FacebookConnected
                    });
                }
                if (method == "POST" && Is(path, "users", "*", "facebook"))
                {
                    string token = form["token"];
                    if (string.IsNullOrEmpty(token)) return Status(400);
                    var linked = State.FacebookLogin(user, token, string.Equals(form["force"], "true", StringComparison.OrdinalIgnoreCase));
                    return JsonReply(new { UserId = linked.Id, Nickname = linked.Name, Coins = linked.Coins });
                }
                return Status(404);
            }
            if (method == "GET" && Is(path, "featured", "albums"))
                return JsonReply(State.FeaturedAlbums);
            if (method == "GET" && Is(path, "system", "purchasesettings"))
                return JsonReply(State.Settings);
            if (method == "GET" && Is(path, "system", "messages"))
                return JsonReply(State.Messages.OrderByDescending(m => m.Date).ToList());
            if (method == "POST" && Is(path, "transactions"))
                return FromOutcome(State.Transaction(State.GetOrCreateUser(userId), form["productId"], form["transactionXML"], now));
            if (path.Length == 3 && path[0].Equals("scores", StringComparison.OrdinalIgnoreCase))
            {
                int difficulty;
                if (!Guid.TryParse(path[1], out id) || !int.TryParse(path[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out difficulty))
                    return Status(400);
                if (method == "GET")
                    return JsonReply(State.GetScores(id, difficulty));
                if (method == "POST")
                {
                    int score;
                    if (!int.TryParse(form["score"], NumberStyles.Integer, CultureInfo.InvariantCulture, out score))
                        return Status(400);
                    if (!State.Sheets.ContainsKey(id)) return Status(404);
                    // 201: stored as the user's new best; 200: received, not better.
                    return Status(State.AddScore(State.GetOrCreateUser(userId), id, difficulty, score) ? 201 : 200);
                }
            }
            if (method == "GET" && Is(path, "referral"))
                return JsonReply(new { ReferralCode = State.ReferralCodeOf(State.GetOrCreateUser(userId)) });
            if (method == "POST" && Is(path, "referral", "*"))
                return FromOutcome(State.EnterReferral(State.GetOrCreateUser(userId), path[1]));

            return Status(404);
        }

        /// <summary>
        /// iTunes Search API form over the stand-in's own song list: every word of the term must
        /// occur in the artist, title or album.
        /// </summary>
        Reply Search(string term, string limitText)
        {
            int limit;
            // The iTunes Search API accepts limits from 1 to 200 only, but here any positive limit
            // is taken as it stands, so a limit of 500 can return up to 500 songs.
            if (!int.TryParse(limitText, out limit) || limit <= 0) limit = 50;
            // Punctuation alone (the " - " between artist and title) is no word, as in the store.
            string[] words = (term ?? "").Split(new[] { ' ', '+' }, StringSplitOptions.RemoveEmptyEntries).Where(w => w.Any(char.IsLetterOrDigit)).ToArray();
            var results = State.Songs.Values
                .Where(s => words.Length > 0 && words.All(w =>
                    (s.Artist ?? "").Contains(w, StringComparison.OrdinalIgnoreCase) ||
                    (s.Title ?? "").Contains(w, StringComparison.OrdinalIgnoreCase) ||
                    (s.Album ?? "").Contains(w, StringComparison.OrdinalIgnoreCase)))
                .OrderBy(s => s.Artist).ThenBy(s => s.Title)
                .Take(limit)
                .Select(s =>
                {
                    long trackId = TrackId(s.Id);
                    // Every track gets the same seed art file for all three artwork sizes, whereas
                    // the iTunes Search API gives a separately sized image for each of the 30, 60
                    // and 100 fields.
                    string art = BaseUrl + "/files/" + Seed.AlbumArtFile;
                    return new ItunesTrack
                    {
                        trackId = trackId,
                        trackName = s.Title,
                        artistName = s.Artist,
                        collectionName = s.Album,
                        trackTimeMillis = (long)s.Duration.TotalMilliseconds,
                        trackViewUrl = BaseUrl + "/store/track/" + trackId,
                        artworkUrl30 = art,
                        artworkUrl60 = art,
                        artworkUrl100 = art
                    };
                })
                .ToList();
            return JsonReply(new { resultCount = results.Count, results });
        }

        static long TrackId(Guid id)
        {
            // Guid.GetHashCode is the same on every run (it folds the Guid's bytes).
            return (uint)id.GetHashCode() + 100000000L;
        }

        /// <summary>
        /// The image proxy: answers the image at the given url when that url is one of the stand-in's
        /// own files (it fetches nothing from outside); resize parameters are ignored.
        /// </summary>
        Reply Proxy(string url)
        {
            Uri uri;
            if (url == null || !Uri.TryCreate(url, UriKind.Absolute, out uri))
                return Status(400);
            string[] path = uri.AbsolutePath.Trim('/').Split('/');
            if (path.Length == 2 && path[0] == "files" && (uri.Host == "127.0.0.1" || uri.Host == "localhost"))
                return File(path[1]);
            return Status(404);
        }

        static Reply File(string name)
        {
            using (var stream = typeof(StandInServer).Assembly.GetManifestResourceStream("files/" + name))
            {
                if (stream == null) return Status(404);
                var memory = new MemoryStream();
                stream.CopyTo(memory);
                string type = name.EndsWith(".png") ? "image/png" : name.EndsWith(".m4a") ? "audio/mp4" : "application/octet-stream";
                return Bytes(memory.ToArray(), type);
            }
        }

        public class ItunesTrack
        {
            public string wrapperType { get; set; } = "track";
            public string kind { get; set; } = "song";
            public long trackId { get; set; }
            public string artistName { get; set; }
            public string collectionName { get; set; }
            public string trackName { get; set; }
            public string trackViewUrl { get; set; }
            public string artworkUrl30 { get; set; }
            public string artworkUrl60 { get; set; }
            public string artworkUrl100 { get; set; }
            public long trackTimeMillis { get; set; }
        }

        /// <summary>TimeSpan as an XSD duration ("PT3M20S"), as ServiceStack.Text reads it.</summary>
        class XsdTimeSpanConverter : JsonConverter<TimeSpan>
        {
            public override TimeSpan Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
            {
                return XmlConvert.ToTimeSpan(reader.GetString());
            }

            public override void Write(Utf8JsonWriter writer, TimeSpan value, JsonSerializerOptions options)
            {
                writer.WriteStringValue(XmlConvert.ToString(value));
            }
        }
    }
}
