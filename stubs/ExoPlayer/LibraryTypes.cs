// Stand-in for ExoPlayer library classes (the early-2015 "1.1.0" line) that the binding in ExoPlayer/
// names but does not contain: data holders and bases of the binding's own classes, as far as it uses
// them. They hold no Java object (there is no Java VM here).
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Com.Google.Android.Exoplayer
{
    /// <summary>com.google.android.exoplayer.ExoPlaybackException.</summary>
    [Register("com/google/android/exoplayer/ExoPlaybackException", DoNotGenerateAcw = true)]
    public partial class ExoPlaybackException : Java.Lang.Exception
    {
        public ExoPlaybackException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// The message is the cause's own message, whereas Java's Throwable(cause) constructor uses
        /// the cause's toString, which also names its class.
        /// </summary>
        public ExoPlaybackException(System.Exception cause)
            : base(cause.Message, cause)
        {
        }

        protected ExoPlaybackException(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }
    }

    /// <summary>com.google.android.exoplayer.TrackInfo: a track's MIME type and duration.</summary>
    [Register("com/google/android/exoplayer/TrackInfo", DoNotGenerateAcw = true)]
    public partial class TrackInfo : Java.Lang.Object
    {
        public TrackInfo(string mimeType, long durationUs)
        {
            MimeType = mimeType;
            DurationUs = durationUs;
        }

        protected TrackInfo(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public string MimeType { get; private set; }

        public long DurationUs { get; private set; }
    }

    /// <summary>com.google.android.exoplayer.SampleHolder.</summary>
    [Register("com/google/android/exoplayer/SampleHolder", DoNotGenerateAcw = true)]
    public partial class SampleHolder : Java.Lang.Object
    {
        /// <summary>
        /// Only the JNI constructor is offered here; the library's SampleHolder has a public
        /// constructor taking a buffer replacement mode.
        /// </summary>
        protected SampleHolder(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }
    }

    /// <summary>com.google.android.exoplayer.MediaFormatHolder.</summary>
    [Register("com/google/android/exoplayer/MediaFormatHolder", DoNotGenerateAcw = true)]
    public sealed partial class MediaFormatHolder : Java.Lang.Object
    {
        public MediaFormatHolder()
        {
        }

        public MediaFormat Format { get; set; }
    }
}

namespace Com.Google.Android.Exoplayer.Chunk
{
    /// <summary>com.google.android.exoplayer.chunk.Format.</summary>
    [Register("com/google/android/exoplayer/chunk/Format", DoNotGenerateAcw = true)]
    public partial class Format : Java.Lang.Object
    {
        /// <summary>
        /// No members beyond this constructor; the library's Format holds an id, MIME type, bitrate
        /// and dimensions.
        /// </summary>
        protected Format(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }
    }

    /// <summary>com.google.android.exoplayer.chunk.ChunkOperationHolder.</summary>
    [Register("com/google/android/exoplayer/chunk/ChunkOperationHolder", DoNotGenerateAcw = true)]
    public sealed partial class ChunkOperationHolder : Java.Lang.Object
    {
        public ChunkOperationHolder()
        {
        }
    }

    /// <summary>com.google.android.exoplayer.chunk.FormatEvaluator$Evaluation.</summary>
    [Register("com/google/android/exoplayer/chunk/FormatEvaluator$Evaluation", DoNotGenerateAcw = true)]
    public sealed partial class FormatEvaluatorEvaluation : Java.Lang.Object
    {
        public FormatEvaluatorEvaluation()
        {
        }
    }

    /// <summary>com.google.android.exoplayer.chunk.MediaChunk: the members Mp4MediaChunk overrides.</summary>
    [Register("com/google/android/exoplayer/chunk/MediaChunk", DoNotGenerateAcw = true)]
    public abstract partial class MediaChunk : Chunk
    {
        internal static IntPtr java_class_handle;

        internal static IntPtr class_ref
        {
            get { return JNIEnv.FindClass("com/google/android/exoplayer/chunk/MediaChunk", ref java_class_handle); }
        }

        protected MediaChunk(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public abstract MediaFormat MediaFormat { get; }

        public abstract IDictionary<Java.Util.UUID, byte[]> PsshInfo { get; }

        public abstract bool Prepare();

        public abstract bool Read(SampleHolder p0);

        public abstract bool SampleAvailable();

        public abstract bool SeekTo(long p0, bool p1);

        public abstract void SeekToStart();
    }
}

namespace Com.Google.Android.Exoplayer.Upstream
{
    /// <summary>com.google.android.exoplayer.upstream.Loader and its Loadable and Callback interfaces.</summary>
    [Register("com/google/android/exoplayer/upstream/Loader", DoNotGenerateAcw = true)]
    public sealed partial class Loader : Java.Lang.Object
    {
        [Register("com/google/android/exoplayer/upstream/Loader$Loadable", "", "")]
        public partial interface ILoadable : IJavaObject
        {
            bool IsLoadCanceled { get; }

            void CancelLoad();

            void Load();
        }

        [Register("com/google/android/exoplayer/upstream/Loader$Callback", "", "")]
        public partial interface ICallback : IJavaObject
        {
            void OnLoadCanceled(ILoadable p0);

            void OnLoadCompleted(ILoadable p0);

            void OnLoadError(ILoadable p0, Java.IO.IOException p1);
        }
    }

    /// <summary>com.google.android.exoplayer.upstream.DataSpec.</summary>
    [Register("com/google/android/exoplayer/upstream/DataSpec", DoNotGenerateAcw = true)]
    public sealed partial class DataSpec : Java.Lang.Object
    {
        /// <summary>
        /// Only the URI is kept; the library's DataSpec also carries a stream position and length.
        /// </summary>
        public DataSpec(global::Android.Net.Uri uri)
        {
            Uri = uri;
        }

        public global::Android.Net.Uri Uri { get; private set; }
    }
}

namespace Com.Google.Android.Exoplayer.Dash.Mpd
{
    /// <summary>com.google.android.exoplayer.dash.mpd.RangedUri.</summary>
    [Register("com/google/android/exoplayer/dash/mpd/RangedUri", DoNotGenerateAcw = true)]
    public sealed partial class RangedUri : Java.Lang.Object
    {
    }

    /// <summary>com.google.android.exoplayer.dash.mpd.Period.</summary>
    [Register("com/google/android/exoplayer/dash/mpd/Period", DoNotGenerateAcw = true)]
    public partial class Period : Java.Lang.Object
    {
    }

    /// <summary>com.google.android.exoplayer.dash.mpd.UtcTimingElement.</summary>
    [Register("com/google/android/exoplayer/dash/mpd/UtcTimingElement", DoNotGenerateAcw = true)]
    public partial class UtcTimingElement : Java.Lang.Object
    {
    }

    /// <summary>com.google.android.exoplayer.dash.mpd.Representation: abstract, with Index and IndexUri.</summary>
    [Register("com/google/android/exoplayer/dash/mpd/Representation", DoNotGenerateAcw = true)]
    public abstract partial class Representation : Java.Lang.Object
    {
        internal static IntPtr java_class_handle;

        internal static IntPtr class_ref
        {
            get { return JNIEnv.FindClass("com/google/android/exoplayer/dash/mpd/Representation", ref java_class_handle); }
        }

        protected Representation(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public abstract Com.Google.Android.Exoplayer.Dash.IDashSegmentIndex Index { get; }

        public abstract RangedUri IndexUri { get; }
    }
}

namespace Com.Google.Android.Exoplayer.Parser.Mp4
{
    /// <summary>com.google.android.exoplayer.parser.mp4.ParsableByteArray.</summary>
    [Register("com/google/android/exoplayer/parser/mp4/ParsableByteArray", DoNotGenerateAcw = true)]
    public sealed partial class ParsableByteArray : Java.Lang.Object
    {
    }
}

namespace Com.Google.Android.Exoplayer.Audio
{
    /// <summary>com.google.android.exoplayer.audio.AudioTrack and its two exceptions.</summary>
    [Register("com/google/android/exoplayer/audio/AudioTrack", DoNotGenerateAcw = true)]
    public sealed partial class AudioTrack : Java.Lang.Object
    {
        [Register("com/google/android/exoplayer/audio/AudioTrack$InitializationException", DoNotGenerateAcw = true)]
        public sealed partial class InitializationException : Java.Lang.Exception
        {
        }

        [Register("com/google/android/exoplayer/audio/AudioTrack$WriteException", DoNotGenerateAcw = true)]
        public sealed partial class WriteException : Java.Lang.Exception
        {
        }
    }
}
