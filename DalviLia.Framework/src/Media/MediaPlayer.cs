namespace DalviLia.Framework.Media
{
    /// <summary>
    /// Represents an audio and video player
    /// </summary>
    public static class MediaPlayer
    {
        public static void Show(string path)
        {
        }
    }
}
