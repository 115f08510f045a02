/*
 * Song entry for downloadable featured tracks that keeps advertising, link, analytics and campaign
 * fields alongside the base song data and manages its audio file in local storage. The file is
 * named from the song Id with an m4a extension, so Downloaded, the stream methods, GetFilePath and
 * RemoveFile all address the same file. LoadFeatured and SaveFeatured copy the same field list
 * from and to a FeaturedSongBox.
 */
using Debug = System.Diagnostics.Debug;
using System.IO;
using PrinoZa.Save;
using DalviLia.Framework.IO;
using DalviLia.Framework.Storage;

namespace PrinoZa.Entities
{
    public class FeaturedSong : SongDescription
    {
        #region Constants

        public const string Extension = "m4a";

        #endregion

        #region Public Properties

        public string AdUrl { get; set; }
        public string AdRedirectUrl { get; set; }

        /// <summary>
        /// Stored in the inherited AssetName, so the playback address is what SongDescription
        /// treats as the asset name.
        /// </summary>
        public string PlaybackUrl
        {
            get { return AssetName; }
            set { AssetName = value; }
        }

        public string MoreUrl { get; set; }
        public string AnalyticsId { get; set; }
        public string Campaign { get; set; }

        public bool Downloaded
        {
            get { return Storage.GetStorage(StorageType.Local).FileExists(this.FileName); }
        }

        public string FileName
        {
            // Uses the Guid's default string form, so each song maps to exactly one file, and
            // GetDownloadedFiles finds that file by its extension.
            get { return this.Id + ".m4a"; }
        }

        #endregion

        #region Public Methods
        
        /// <summary>
        /// Creates the file named by FileName; the caller owns the returned stream and disposes it.
        /// </summary>
        public Stream CreateFileStream()
        {
            return Storage.GetStorage(StorageType.Local).CreateFile(this.FileName);
        }

        public Stream GetFileStream()
        {
            return Storage.GetStorage(StorageType.Local).OpenFile(this.FileName);
        }

        /// <summary>
        /// The full path of the downloaded audio file, for players that open it by path.
        /// </summary>
        public string GetFilePath()
        {
            // Casts the local storage to XamarinStorage to reach its full-path lookup; a storage
            // of any other type makes the cast throw InvalidCastException.
            return ((XamarinStorage)Storage.GetStorage(StorageType.Local)).GetFullPath(this.FileName);
        }

        public void RemoveFile()
        {
            Storage.GetStorage(StorageType.Local).DeleteFile(this.FileName);
        }

        public static string[] GetDownloadedFiles()
        {
            // Lists every m4a file under the local storage root, whether or not a loaded song
            // still refers to it; RemoveSong can delete one by a name returned here.
            return Storage.GetStorage(StorageType.Local).GetFileNames("", "*.m4a");
        }

        public static void RemoveSong(string path)
        {
            Storage.GetStorage(StorageType.Local).DeleteFile(path);
        }

        #endregion

        #region Public Static Methods

        /// <summary>
        /// Expects a FeaturedSongBox. The field list must match SaveFeatured so that a saved song
        /// loads back unchanged, and MatchingSongs is not part of this box, so it keeps the
        /// constructor's dictionary.
        /// </summary>
        public static FeaturedSong LoadFeatured(Box box)
        {
            FeaturedSongBox songBox = box as FeaturedSongBox;
            return new FeaturedSong
            {
                Id = songBox.Id,
                Artist = songBox.Artist,
                Album = songBox.Album,
                Title = songBox.Title,
                Duration = songBox.Duration,
                ArtistMetaphone = songBox.ArtistMetaphone,
                TitleMetaphone = songBox.TitleMetaphone,
                LowQuality = songBox.LowQuality,
                AdUrl = songBox.AdUrl,
                AdRedirectUrl = songBox.AdRedirectUrl,
                PlaybackUrl = songBox.PlaybackUrl,
                MoreUrl = songBox.MoreUrl,
                AnalyticsId = songBox.AnalyticsId,
                Campaign = songBox.Campaign
            };
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// PlaybackUrl is read back from AssetName, so the value written is whatever the song was
        /// loaded or built with.
        /// </summary>
        public Box SaveFeatured()
        {
            return new FeaturedSongBox
            {
                Id = this.Id,
                Artist = this.Artist,
                Album = this.Album,
                Title = this.Title,
                Duration = this.Duration,
                ArtistMetaphone = this.ArtistMetaphone,
                TitleMetaphone = this.TitleMetaphone,
                LowQuality = this.LowQuality,
                AdUrl = this.AdUrl,
                AdRedirectUrl = this.AdRedirectUrl,
                PlaybackUrl = this.PlaybackUrl,
                MoreUrl = this.MoreUrl,
                AnalyticsId = this.AnalyticsId,
                Campaign = this.Campaign
            };
        }

        #endregion
    }
}
