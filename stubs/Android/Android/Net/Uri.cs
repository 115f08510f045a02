// Stand-in for Android's android.net.Uri: a parsed URI string.
using Android.OS;

namespace Android.Net
{
    public partial class Uri : IParcelable
    {
        private readonly string uriString;

        private Uri(string uriString) { this.uriString = uriString; }

        public static Uri Parse(string uriString) { return new Uri(uriString); }

        /// <summary>
        /// The path is not percent-encoded, as Android's fromFile does.
        /// </summary>
        public static Uri FromFile(Java.IO.File file) { return new Uri("file://" + file.AbsolutePath); }

        public override string ToString() { return uriString; }
    }
}
