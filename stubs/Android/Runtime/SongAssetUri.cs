// Stand-in for MonoGame Android's Song.AssetUri (the Android URI a media library song plays
// from), which DesktopGL's Song lacks: a C# 14 extension property in the global namespace giving
// the file the song was made from as a file:// URI.
using System.Reflection;
using Microsoft.Xna.Framework.Media;

public static class SongAssetUriExtensions
{
    private static readonly PropertyInfo filePath =
        typeof(Song).GetProperty("FilePath", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

    extension(Song song)
    {
        public Android.Net.Uri AssetUri
        {
            get
            {
                var path = (string)filePath.GetValue(song);
                return Android.Net.Uri.Parse(new System.Uri(System.IO.Path.GetFullPath(path)).AbsoluteUri);
            }
        }
    }
}
