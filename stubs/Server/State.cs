// Stand-in for the game's server (its data side): a plain in-memory store of users, songs, sheets,
// ratings, plays, scores, transactions, referrals, messages and featured albums, with the rules the
// client relies on. Not the real service: nothing is persisted, nothing is checked with a store.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace PrinoZa.Server
{
    public class SongRecord
    {
        public Guid Id { get; set; }
        public string Artist { get; set; }
        public string Album { get; set; }
        public string Title { get; set; }
        public TimeSpan Duration { get; set; }
        public string ArtistMetaphone { get; set; }
        public string TitleMetaphone { get; set; }
        public bool LowQuality { get; set; }
        public DateTime Updated;
    }

    public class SheetRecord
    {
        public Guid Id;
        public Guid SongId;
        public Guid AuthorId;
        public string AuthorName;
        public TimeSpan Delay;
        public byte[] GzipSheet;
        public bool Featured;
        public bool Free;
        public DateTime Created;
        public int PlayCount;
        public int ShareCount;
        public Dictionary<Guid, int> Ratings = new Dictionary<Guid, int>();
        public float SeedRating;
        public int SeedRatingCount;

        public int RatingCount { get { return SeedRatingCount + Ratings.Count; } }

        public float Rating
        {
            get
            {
                int count = RatingCount;
                return count == 0 ? 0f : (SeedRating * SeedRatingCount + Ratings.Values.Sum()) / count;
            }
        }
    }

    public class PlayRecord
    {
        public Guid UserId;
        public Guid SheetId;
        public int Score;
        public int LongestCombo;
        public string PercentOfNotesHit;
        public string PercentCompleted;
        public string Delay;
        public int Difficulty;
        public DateTime Date;
    }

    public class UserRecord
    {
        public Guid Id;
        public string Name;
        public int Coins;
        public DateTime LastDailyBonus = DateTime.MinValue;
        public HashSet<string> Products = new HashSet<string>();
        public List<Guid> Sheets = new List<Guid>();
        public string ReferralCode;
        public bool Referred;
        public int ReferralsMade;
        public bool FacebookConnected;
        public List<string> Transactions = new List<string>();
    }

    public class MessageRecord
    {
        public DateTime Date { get; set; }
        public string Title { get; set; }
        public string Message { get; set; }
        public string ReadMoreLink { get; set; }
    }

    public class FeaturedSongRecord
    {
        public Guid Id { get; set; }
        public string Artist { get; set; }
        public string Title { get; set; }
        public TimeSpan Duration { get; set; }
        public string ArtistMetaphone { get; set; }
        public string TitleMetaphone { get; set; }
        public bool LowQuality { get; set; }
        public string PlaybackUrl { get; set; }
        public string AdUrl { get; set; }
        public string AdRedirectUrl { get; set; }
        public string MoreUrl { get; set; }
        public string AnalyticsId { get; set; }
        public string Campaign { get; set; }
    }

    public class FeaturedAlbumRecord
    {
        public Guid Id { get; set; }
        public string Artist { get; set; }
        public string Name { get; set; }
        public string AlbumArtUrl { get; set; }
        public List<FeaturedSongRecord> FeaturedSongs { get; set; }
    }

    /// <summary>
    /// The coin settings, named as the client's PurchaseSettings.
    /// </summary>
    public class Settings
    {
        public int StartingCoins { get; set; } = 30;
        public int NormalSheetCost { get; set; } = 10;
        public int PremiumSheetCost { get; set; } = 20;
        public int FacebookBonus { get; set; } = 25;
        public int TwitterBonus { get; set; } = 25;
        public int DailyBonus { get; set; } = 25;
        public int ReferralCount { get; set; } = 5;
        public int ReferralInviterBonus { get; set; } = 10;
        public int ReferralInvitedBonus { get; set; } = 10;
    }

    public enum Outcome { Ok, Created, BadRequest, NotFound, Conflict }

    public class State
    {
        public const string TeamName = "PrinoZa Team";
        public const int SongPageSize = 50;
        public const int TopListLength = 25;
        public const int LeaderboardLength = 100;
        public static readonly TimeSpan TrialDuration = TimeSpan.FromSeconds(60);

        /// <summary>Products kept for good and sent back at check-in.</summary>
        static readonly string[] KeptProducts = { "facebooklike", "twitterfollow", "doubler", "fanpack", "difficulty" };

        public readonly object Lock = new object();
        public Settings Settings = new Settings();
        public Dictionary<Guid, UserRecord> Users = new Dictionary<Guid, UserRecord>();
        public Dictionary<Guid, SongRecord> Songs = new Dictionary<Guid, SongRecord>();
        public Dictionary<Guid, SheetRecord> Sheets = new Dictionary<Guid, SheetRecord>();
        public List<PlayRecord> Plays = new List<PlayRecord>();
        /// <summary>sheet id + "/" + difficulty -> user id -> best score.</summary>
        public Dictionary<string, Dictionary<Guid, int>> Scores = new Dictionary<string, Dictionary<Guid, int>>();
        public Dictionary<string, Guid> FacebookAccounts = new Dictionary<string, Guid>();
        public List<MessageRecord> Messages = new List<MessageRecord>();
        public List<FeaturedAlbumRecord> FeaturedAlbums = new List<FeaturedAlbumRecord>();
        public List<string> AnalyticsHits = new List<string>();
        readonly Random random = new Random();

        #region Users

        public UserRecord GetOrCreateUser(Guid id, out bool created)
        {
            UserRecord user;
            created = !Users.TryGetValue(id, out user);
            if (created)
            {
                // Same default name as a new client user.
                user = new UserRecord { Id = id, Name = "Player" + id.ToString().Substring(0, 8), Coins = Settings.StartingCoins };
                Users[id] = user;
            }
            return user;
        }

        public UserRecord GetOrCreateUser(Guid id)
        {
            bool created;
            return GetOrCreateUser(id, out created);
        }

        public List<string> KeptProductsOf(UserRecord user)
        {
            return user.Products.Where(p => KeptProducts.Contains(p)).ToList();
        }

        public Outcome ChangeName(UserRecord user, string name)
        {
            if (string.IsNullOrWhiteSpace(name) || name.Length < 4 || name.Length > 20)
                return Outcome.BadRequest;
            if (Users.Values.Any(u => u.Id != user.Id && string.Equals(u.Name, name, StringComparison.OrdinalIgnoreCase)))
                return Outcome.Conflict;
            user.Name = name;
            foreach (var sheet in Sheets.Values.Where(s => s.AuthorId == user.Id))
                sheet.AuthorName = name;
            return Outcome.Ok;
        }

        /// <summary>
        /// The token names a Facebook account. An account not linked yet is linked to the caller; one
        /// linked to another user answers that user, unless force relinks it to the caller.
        /// </summary>
        public UserRecord FacebookLogin(UserRecord user, string token, bool force)
        {
            Guid linked;
            if (FacebookAccounts.TryGetValue(token, out linked) && linked != user.Id && !force)
                return GetOrCreateUser(linked);

            if (FacebookAccounts.TryGetValue(token, out linked) && linked != user.Id)
                GetOrCreateUser(linked).FacebookConnected = false;

            FacebookAccounts[token] = user.Id;
            user.FacebookConnected = true;
            return user;
        }

        #endregion

        #region Coins

        /// <summary>
        /// dailylogin once a UTC day, facebooklike and twitterfollow once, coinsNNN for NNN coins,
        /// doubler, fanpack and difficulty kept for good; the paid ones need a receipt.
        /// </summary>
        public Outcome Transaction(UserRecord user, string productId, string receipt, DateTime now)
        {
            productId = productId ?? "";
            bool paid = false;
            int coins;
            switch (productId)
            {
                case "dailylogin":
                    if (user.LastDailyBonus.Date == now.Date)
                        return Outcome.BadRequest;
                    user.LastDailyBonus = now;
                    user.Coins += user.Products.Contains("doubler") ? Settings.DailyBonus * 2 : Settings.DailyBonus;
                    break;
                case "facebooklike":
                case "twitterfollow":
                    if (user.Products.Contains(productId))
                        return Outcome.BadRequest;
                    user.Products.Add(productId);
                    user.Coins += productId == "facebooklike" ? Settings.FacebookBonus : Settings.TwitterBonus;
                    break;
                case "doubler":
                case "fanpack":
                case "difficulty":
                    paid = true;
                    if (string.IsNullOrEmpty(receipt) || receipt == "none")
                        return Outcome.BadRequest;
                    user.Products.Add(productId);
                    break;
                default:
                    paid = true;
                    if (!productId.StartsWith("coins", StringComparison.OrdinalIgnoreCase) ||
                        !int.TryParse(productId.Substring(5), out coins) || coins <= 0)
                        return Outcome.BadRequest;
                    if (string.IsNullOrEmpty(receipt) || receipt == "none")
                        return Outcome.BadRequest;
                    user.Coins += coins;
                    break;
            }
            user.Transactions.Add(productId + (paid ? " " + receipt : ""));
            return Outcome.Ok;
        }

        public int SheetPrice(UserRecord user, SheetRecord sheet)
        {
            if (sheet.Free || user.Products.Contains("fanpack") || user.Sheets.Contains(sheet.Id) || sheet.AuthorId == user.Id)
                return 0;
            return sheet.AuthorName == TeamName ? Settings.PremiumSheetCost : Settings.NormalSheetCost;
        }

        /// <summary>
        /// The full sheet is bought on download; false when the coins do not cover it.
        /// </summary>
        public bool BuySheet(UserRecord user, SheetRecord sheet)
        {
            int price = SheetPrice(user, sheet);
            if (user.Coins < price)
                return false;
            user.Coins -= price;
            if (!user.Sheets.Contains(sheet.Id))
                user.Sheets.Add(sheet.Id);
            return true;
        }

        public string ReferralCodeOf(UserRecord user)
        {
            while (user.ReferralCode == null)
            {
                const string letters = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";
                var code = new string(Enumerable.Range(0, 6).Select(i => letters[random.Next(letters.Length)]).ToArray());
                if (!Users.Values.Any(u => u.ReferralCode == code))
                    user.ReferralCode = code;
            }
            return user.ReferralCode;
        }

        /// <summary>
        /// 404 for an unknown code; 400 for one's own code, a user already referred, or an inviter
        /// who has used up the referral count.
        /// </summary>
        public Outcome EnterReferral(UserRecord user, string code)
        {
            var inviter = Users.Values.FirstOrDefault(u => u.ReferralCode != null && string.Equals(u.ReferralCode, code, StringComparison.OrdinalIgnoreCase));
            if (inviter == null)
                return Outcome.NotFound;
            if (inviter.Id == user.Id || user.Referred || inviter.ReferralsMade >= Settings.ReferralCount)
                return Outcome.BadRequest;
            user.Referred = true;
            user.Coins += Settings.ReferralInvitedBonus;
            inviter.ReferralsMade++;
            inviter.Coins += Settings.ReferralInviterBonus;
            return Outcome.Ok;
        }

        #endregion

        #region Songs and sheets

        public SongRecord AddSong(Guid id, string artist, string title, string album, TimeSpan duration, DateTime now)
        {
            SongRecord song;
            if (!Songs.TryGetValue(id, out song))
            {
                song = new SongRecord { Id = id };
                Songs[id] = song;
            }
            song.Artist = artist;
            song.Title = title;
            song.Album = album;
            song.Duration = duration;
            song.ArtistMetaphone = PhoneticKey(artist);
            song.TitleMetaphone = PhoneticKey(title);
            song.Updated = now;
            return song;
        }

        /// <summary>
        /// A plain sound-alike key (letters and digits, upper case, no doubled letters, vowels kept
        /// only at the start of a word); not the Metaphone algorithm itself.
        /// </summary>
        public static string PhoneticKey(string text)
        {
            var sb = new StringBuilder();
            bool wordStart = true;
            foreach (char raw in (text ?? "").ToUpperInvariant())
            {
                if (!char.IsLetterOrDigit(raw))
                {
                    if (!wordStart) sb.Append(' ');
                    wordStart = true;
                    continue;
                }
                bool vowel = "AEIOUY".IndexOf(raw) >= 0;
                if ((!vowel || wordStart) && (sb.Length == 0 || sb[sb.Length - 1] != raw))
                    sb.Append(raw);
                wordStart = false;
            }
            return sb.ToString().Trim();
        }

        public WireSongPage SongPage(DateTime lastUpdate, int page)
        {
            var songs = Songs.Values.Where(s => s.Updated.Date >= lastUpdate.Date).OrderBy(s => s.Updated).ThenBy(s => s.Id).ToList();
            int totalPages = Math.Max(1, (songs.Count + SongPageSize - 1) / SongPageSize);
            return new WireSongPage
            {
                Date = lastUpdate,
                Page = page,
                NextPage = page + 1 < totalPages ? page + 1 : 0,
                TotalPages = totalPages,
                Songs = songs.Skip(page * SongPageSize).Take(SongPageSize).ToList()
            };
        }

        public WireSheetDescription Describe(SheetRecord sheet)
        {
            SongRecord song;
            Songs.TryGetValue(sheet.SongId, out song);
            return new WireSheetDescription
            {
                Id = sheet.Id,
                AuthorName = sheet.AuthorName,
                Delay = sheet.Delay,
                PlayCount = sheet.PlayCount,
                Rating = sheet.Rating,
                RatingCount = sheet.RatingCount,
                Featured = sheet.Featured,
                Free = sheet.Free,
                SongBase = song ?? new SongRecord { Id = sheet.SongId }
            };
        }

        public List<WireSheetDescription> TopList(string type)
        {
            IEnumerable<SheetRecord> sheets;
            switch (type)
            {
                case "prinozateam":
                    sheets = Sheets.Values.Where(s => s.Featured || s.AuthorName == TeamName).OrderByDescending(s => s.Created);
                    break;
                case "bestrated":
                    sheets = Sheets.Values.Where(s => s.RatingCount > 0).OrderByDescending(s => s.Rating).ThenByDescending(s => s.RatingCount);
                    break;
                case "mostplayed":
                    sheets = Sheets.Values.Where(s => s.PlayCount > 0).OrderByDescending(s => s.PlayCount);
                    break;
                case "latest":
                    sheets = Sheets.Values.OrderByDescending(s => s.Created);
                    break;
                default:
                    return null;
            }
            return sheets.Take(TopListLength).Select(Describe).ToList();
        }

        public float Rate(UserRecord user, SheetRecord sheet, int rating)
        {
            sheet.Ratings[user.Id] = Math.Max(1, Math.Min(5, rating));
            return sheet.Rating;
        }

        /// <summary>True (201) only when the score beats the user's best for that sheet and difficulty.</summary>
        public bool AddScore(UserRecord user, Guid sheetId, int difficulty, int score)
        {
            string key = sheetId + "/" + difficulty;
            Dictionary<Guid, int> board;
            if (!Scores.TryGetValue(key, out board))
                Scores[key] = board = new Dictionary<Guid, int>();
            int best;
            if (board.TryGetValue(user.Id, out best) && best >= score)
                return false;
            board[user.Id] = score;
            return true;
        }

        public List<WireScore> GetScores(Guid sheetId, int difficulty)
        {
            Dictionary<Guid, int> board;
            if (!Scores.TryGetValue(sheetId + "/" + difficulty, out board))
                return new List<WireScore>();
            return board.OrderByDescending(p => p.Value)
                .Take(LeaderboardLength)
                .Select(p => new WireScore { UserName = GetOrCreateUser(p.Key).Name, Score = p.Value })
                .ToList();
        }

        #endregion

        #region Sheet files

        /// <summary>
        /// The trial: the same gzip'd box stream keeping only the notes that start in the first
        /// minute. A note starts at its earliest point.
        /// </summary>
        public static byte[] Trial(byte[] gzipSheet)
        {
            byte[] raw;
            using (var input = new GZipStream(new MemoryStream(gzipSheet), CompressionMode.Decompress))
            using (var memory = new MemoryStream())
            {
                input.CopyTo(memory);
                raw = memory.ToArray();
            }

            long length = ReadUInt32(raw, 0);
            if (length == 0) length = raw.Length;
            // "shit" box header (8) and version (4), then child boxes.
            var output = new MemoryStream();
            output.Write(raw, 0, 12);
            int offset = 12;
            while (offset + 8 <= length)
            {
                long childLength = ReadUInt32(raw, offset);
                if (childLength == 0) childLength = length - offset;
                string type = Encoding.ASCII.GetString(raw, offset + 4, 4);
                if (type != "note" || NoteStart(raw, offset) < TrialDuration)
                    output.Write(raw, offset, (int)childLength);
                offset += (int)childLength;
            }
            byte[] trial = output.ToArray();
            WriteUInt32(trial, 0, (uint)trial.Length);
            return Gzip(trial);
        }

        static TimeSpan NoteStart(byte[] raw, int offset)
        {
            // header 8, version 4, note type 4, star score 1, point count 4, then (ticks 8, pitch 4)
            int position = offset + 17;
            int count = (int)ReadUInt32(raw, position);
            position += 4;
            long min = long.MaxValue;
            for (int i = 0; i < count; i++, position += 12)
                min = Math.Min(min, (long)((ulong)ReadUInt32(raw, position) << 32 | ReadUInt32(raw, position + 4)));
            return count == 0 ? TimeSpan.Zero : new TimeSpan(min);
        }

        /// <summary>
        /// Writes a sheet in the client's box format: "shit" v0 with one "note" v0 per note; a note
        /// bears the star score when starScore says so of its first point's position.
        /// </summary>
        public static byte[] BuildSheet(IEnumerable<(int noteType, (TimeSpan position, int pitch)[] points)> notes, Predicate<TimeSpan> starScore = null)
        {
            var output = new MemoryStream();
            var sheet = new List<byte[]>();
            foreach (var note in notes)
            {
                var box = new MemoryStream();
                WriteUInt32(box, 0);
                box.Write(Encoding.ASCII.GetBytes("note"), 0, 4);
                WriteUInt32(box, 0);
                WriteUInt32(box, (uint)note.noteType);
                box.WriteByte(starScore != null && starScore(note.points[0].position) ? (byte)1 : (byte)0);
                WriteUInt32(box, (uint)note.points.Length);
                foreach (var point in note.points)
                {
                    WriteUInt32(box, (uint)(point.position.Ticks >> 32));
                    WriteUInt32(box, (uint)point.position.Ticks);
                    WriteUInt32(box, (uint)point.pitch);
                }
                byte[] bytes = box.ToArray();
                WriteUInt32(bytes, 0, (uint)bytes.Length);
                sheet.Add(bytes);
            }
            WriteUInt32(output, (uint)(12 + sheet.Sum(b => b.Length)));
            output.Write(Encoding.ASCII.GetBytes("shit"), 0, 4);
            WriteUInt32(output, 0);
            foreach (var bytes in sheet)
                output.Write(bytes, 0, bytes.Length);
            return Gzip(output.ToArray());
        }

        public static byte[] Gzip(byte[] data)
        {
            using (var memory = new MemoryStream())
            {
                using (var gzip = new GZipStream(memory, CompressionLevel.Optimal, true))
                    gzip.Write(data, 0, data.Length);
                return memory.ToArray();
            }
        }

        static uint ReadUInt32(byte[] data, int offset)
        {
            return (uint)(data[offset] << 24 | data[offset + 1] << 16 | data[offset + 2] << 8 | data[offset + 3]);
        }

        static void WriteUInt32(byte[] data, int offset, uint value)
        {
            data[offset] = (byte)(value >> 24);
            data[offset + 1] = (byte)(value >> 16);
            data[offset + 2] = (byte)(value >> 8);
            data[offset + 3] = (byte)value;
        }

        static void WriteUInt32(Stream stream, uint value)
        {
            var bytes = new byte[4];
            WriteUInt32(bytes, 0, value);
            stream.Write(bytes, 0, 4);
        }

        #endregion
    }

    #region Wire shapes (as the client's classes read them)

    public class WireSongPage
    {
        public DateTime Date { get; set; }
        public int Page { get; set; }
        public int NextPage { get; set; }
        public int TotalPages { get; set; }
        public List<SongRecord> Songs { get; set; }
    }

    public class WireSheetDescription
    {
        public Guid Id { get; set; }
        public string AuthorName { get; set; }
        public TimeSpan Delay { get; set; }
        public int PlayCount { get; set; }
        public float Rating { get; set; }
        public int RatingCount { get; set; }
        public bool Featured { get; set; }
        public bool Free { get; set; }
        public SongRecord SongBase { get; set; }
    }

    public class WireScore
    {
        public string UserName { get; set; }
        public int Score { get; set; }
    }

    #endregion
}
