/*
 * Searches the music store over HTTP. SearchTracks and GetAlbumArt both go through Search, which
 * builds the request from StoreUrl, fetches it with one shared HttpClient and deserializes the
 * JSON into private Track records. SearchTracks turns these records into StoreSong objects, and
 * GetAlbumArt turns the first one into an artwork address. Search logs failures and returns null
 * instead of throwing. SearchTracks passes that null on, so its callers can tell no answer (null)
 * from no hits (empty list).
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using PrinoZa.Entities;
using ServiceStack.Text;

namespace PrinoZa.WebServices
{
    /// <summary>
    /// Song search in the iTunes Store through its Search API
    /// (search?term=...&amp;media=music&amp;entity=song&amp;limit=N). The store address is read from
    /// PRINOZA_MUSIC_STORE_URL, with the iTunes address as the default.
    /// </summary>
    public class ItunesMusicService : IMusicService
    {
        public const string DefaultStoreUrl = "https://itunes.apple.com/";

        /// <summary>
        /// The static client serves every instance. After 30 seconds a hanging request is
        /// cancelled, and the catch in Search logs that as a failure.
        /// </summary>
        private static readonly HttpClient httpClient = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        public string Name
        {
            get { return "iTunes"; }
        }

        public static string StoreUrl
        {
            get
            {
                // The variable is read on every access, so a change to it takes effect on the next
                // search.
                string url = Environment.GetEnvironmentVariable("PRINOZA_MUSIC_STORE_URL");
                if (string.IsNullOrEmpty(url))
                {
                    url = DefaultStoreUrl;
                }
                // A missing trailing slash is added so that "search?..." can be appended directly;
                // a value ending in "store" becomes "store/".
                return url.EndsWith("/") ? url : url + "/";
            }
        }

        public async Task<List<StoreSong>> SearchTracks(string query, int items = 25, int albumArtWidth = 100)
        {
            List<Track> tracks = await Search(query, items);
            if (tracks == null)
            {
                return null;
            }

            var songs = new List<StoreSong>();
            foreach (Track track in tracks)
            {
                // A track without a length in the JSON keeps TrackTimeMillis at 0, which gives a
                // zero duration.
                songs.Add(new StoreSong(
                    track.ArtistName,
                    track.TrackName,
                    track.CollectionName,
                    TimeSpan.FromMilliseconds(track.TrackTimeMillis),
                    track.TrackViewUrl,
                    GetArtworkUrl(track, albumArtWidth)));
            }

            return songs;
        }

        public async Task<string> GetAlbumArt(string query, int width = 100)
        {
            // Only one hit is requested, and its art stands for the whole query.
            List<Track> tracks = await Search(query, 1);
            if (tracks == null || tracks.Count == 0)
            {
                return null;
            }

            return GetArtworkUrl(tracks[0], width);
        }

        /// <summary>
        /// The store names its art by size ("...100x100bb.jpg"), so another width is asked for by
        /// putting it into the name.
        /// </summary>
        private static string GetArtworkUrl(Track track, int width)
        {
            if (string.IsNullOrEmpty(track.ArtworkUrl100) || width == 100)
            {
                return track.ArtworkUrl100;
            }

            // For width 600, "...100x100bb.jpg" becomes "...600x600bb.jpg". Every "100x100" in the
            // address is replaced, and an address without it comes back unchanged.
            return track.ArtworkUrl100.Replace("100x100", width + "x" + width);
        }

        /// <summary>
        /// Returns null when the store cannot be reached or does not answer with a result list.
        /// </summary>
        private static async Task<List<Track>> Search(string query, int limit)
        {
            // The query is percent-escaped so that spaces and & cannot split the parameters. A
            // null query searches for an empty term.
            string url = StoreUrl + "search?term=" + Uri.EscapeDataString(query ?? string.Empty) +
                         "&media=music&entity=song&limit=" + limit;

            try
            {
                using (HttpResponseMessage response = await httpClient.GetAsync(url))
                {
                    if (!response.IsSuccessStatusCode)
                    {
                        Logger.WriteLine("[SearchTracks] Error " + (int)response.StatusCode);
                        return null;
                    }

                    string json = await response.Content.ReadAsStringAsync();
                    SearchResult result = JsonSerializer.DeserializeFromString<SearchResult>(json);

                    // A body that deserializes to null gives null, and a result without a Results
                    // list gives an empty list.
                    return result == null ? null : result.Results ?? new List<Track>();
                }
            }
            catch (Exception e)
            {
                Logger.WriteLine("[SearchTracks] Failed: " + e.Message);
                return null;
            }
        }

        private class SearchResult
        {
            public int ResultCount { get; set; }

            public List<Track> Results { get; set; }
        }

        private class Track
        {
            public long TrackId { get; set; }

            public string TrackName { get; set; }

            public string ArtistName { get; set; }

            public string CollectionName { get; set; }

            public long TrackTimeMillis { get; set; }

            public string TrackViewUrl { get; set; }

            public string ArtworkUrl100 { get; set; }
        }
    }
}
