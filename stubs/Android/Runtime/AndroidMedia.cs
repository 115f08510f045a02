// Stand-in for Android's android.media codec types (MediaCodec, MediaFormat, MediaExtractor,
// MediaCrypto, MediaDrm) as far as the ExoPlayer binding names them. Type names only:
// the stand-in player in stubs/ExoPlayer decodes nothing.
using System;
using Android.Runtime;

namespace Android.Media
{
    public sealed partial class MediaCodec : Java.Lang.Object
    {
        public sealed partial class BufferInfo : Java.Lang.Object
        {
        }

        public sealed partial class CryptoInfo : Java.Lang.Object
        {
        }
    }

    public sealed partial class MediaFormat : Java.Lang.Object
    {
    }

    public sealed partial class MediaExtractor : Java.Lang.Object
    {
    }

    public sealed partial class MediaCrypto : Java.Lang.Object
    {
    }

    public sealed partial class MediaDrm : Java.Lang.Object
    {
        public sealed partial class KeyRequest : Java.Lang.Object
        {
        }

        public sealed partial class ProvisionRequest : Java.Lang.Object
        {
        }
    }
}
