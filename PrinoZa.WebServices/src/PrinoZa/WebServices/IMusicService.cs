using PrinoZa.Entities;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace PrinoZa.WebServices
{
    /// <summary>
    /// Minimalistic interface representing an external API for music search.
    /// </summary>
    public interface IMusicService
    {
        /// <summary>
        /// Gets the name of the service.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Searches for tracks using this service given a query.
        /// </summary>
        /// <returns>The list of results.</returns>
        /// <param name="query">Query (e.g., artist, album, song).</param>
        /// <param name="items">Max number of resulting tracks.</param>
        /// <param name="albumArtWidth">Desired width of the album art, if any available.</param>
        Task<List<StoreSong>> SearchTracks (string query, int items = 25, int albumArtWidth = 100);

        /// <summary>
        /// Gets a random album art matching a query. Not all services support this operation, instead of throwing exceptions a null value is promptly returned..
        /// </summary>
        /// <returns>The album art URL, or null.</returns>
        /// <param name="query">Query (e.g., artist, album, song).</param>
        /// <param name="width">Desired width of the album art image.</param>
        Task<string> GetAlbumArt (string query, int width = 100);
    }
}
