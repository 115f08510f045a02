// Stand-in for ExoPlayer's audio path (FrameworkSampleSource, MediaCodecTrackRenderer,
// MediaCodecAudioTrackRenderer), which on the phone feeds MediaExtractor samples through the
// MediaCodec decoder into an AudioTrack. Here nothing is decoded and no sound is made: the sample
// source opens the file it is given and reads its duration from the MP4 'mvhd' box, and the audio
// renderer is the playback clock (a stopwatch running while the player plays).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Android.Runtime;

namespace Com.Google.Android.Exoplayer
{
    /// <summary>com.google.android.exoplayer.FrameworkSampleSource: one audio track read from a file.</summary>
    [Register("com/google/android/exoplayer/FrameworkSampleSource", DoNotGenerateAcw = true)]
    public sealed partial class FrameworkSampleSource : Java.Lang.Object, ISampleSource
    {
        private readonly string path;
        private readonly long offset;
        private readonly long length;
        private TrackInfo trackInfo;

        /// <summary>
        /// The context, headers and renderer count are ignored and a file: URI is turned into a
        /// local path; the library instead hands the context, URI and headers to MediaExtractor.
        /// </summary>
        public FrameworkSampleSource(global::Android.Content.Context context, global::Android.Net.Uri uri, IDictionary<string, string> headers, int downstreamRendererCount)
        {
            var text = uri.ToString();
            path = text.StartsWith("file:", StringComparison.OrdinalIgnoreCase) ? new System.Uri(text).LocalPath : text;
            offset = 0;
            length = -1;
        }

        public FrameworkSampleSource(Java.IO.FileDescriptor fileDescriptor, long offset, long length, int downstreamRendererCount)
        {
            path = fileDescriptor.Path;
            this.offset = offset;
            this.length = length;
        }

        public int TrackCount
        {
            get { return trackInfo == null ? 0 : 1; }
        }

        public long BufferedPositionUs
        {
            // Always reports the whole track as buffered; the library's value follows how far its
            // extractor has cached.
            get { return TrackRenderer.EndOfTrackUs; }
        }

        /// <summary>Opens the file and reads the track's duration; a file that cannot be read throws IOException.</summary>
        public bool Prepare()
        {
            if (trackInfo != null)
                return true;
            try
            {
                using (var stream = File.OpenRead(path))
                {
                    long end = length < 0 ? stream.Length : offset + length;
                    // One track with a fixed MIME type is reported whatever the file holds; the
                    // library lists each track MediaExtractor finds, each with its own type.
                    trackInfo = new TrackInfo("audio/mp4a-latm", ReadDurationUs(stream, offset, end));
                }
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                throw new Java.IO.IOException(e.Message, e);
            }
            return true;
        }

        /// <summary>Finds moov/mvhd between start and end and returns its duration in microseconds.</summary>
        private static long ReadDurationUs(Stream stream, long start, long end)
        {
            // Only MP4 boxes are walked, so a file in another container, such as MP3, which
            // MediaExtractor also opens, ends in IOException here. Example: an mvhd with timescale
            // 44100 and duration 441000 gives 441000 * 1000000 / 44100 = 10000000 µs.
            var reader = new BinaryReader(stream);
            long position = start;
            while (position + 8 <= end)
            {
                stream.Position = position;
                long size = ReadUInt32(reader);
                string type = new string(reader.ReadChars(4));
                long header = 8;
                if (size == 1)
                {
                    size = ReadUInt64(reader);
                    header = 16;
                }
                else if (size == 0)
                {
                    size = end - position;
                }
                if (size < header)
                    break;

                if (type == "moov")
                    return ReadDurationUs(stream, position + header, Math.Min(end, position + size));
                if (type == "mvhd")
                {
                    int version = reader.ReadByte();
                    reader.ReadBytes(3);
                    long timescale, duration;
                    if (version == 1)
                    {
                        reader.ReadBytes(16);
                        timescale = ReadUInt32(reader);
                        duration = ReadUInt64(reader);
                    }
                    else
                    {
                        reader.ReadBytes(8);
                        timescale = ReadUInt32(reader);
                        duration = ReadUInt32(reader);
                    }
                    if (timescale == 0)
                        break;
                    return duration * 1000000L / timescale;
                }
                position += size;
            }
            throw new Java.IO.IOException("No MP4 movie header (mvhd) found.");
        }

        private static long ReadUInt32(BinaryReader reader)
        {
            var b = reader.ReadBytes(4);
            if (b.Length < 4)
                throw new EndOfStreamException();
            return ((long)b[0] << 24) | ((long)b[1] << 16) | ((long)b[2] << 8) | b[3];
        }

        private static long ReadUInt64(BinaryReader reader)
        {
            return (ReadUInt32(reader) << 32) | ReadUInt32(reader);
        }

        public TrackInfo GetTrackInfo(int track)
        {
            return trackInfo;
        }

        public void Enable(int track, long positionUs)
        {
        }

        public void Disable(int track)
        {
        }

        public bool ContinueBuffering(long positionUs)
        {
            return true;
        }

        /// <summary>No samples are handed on: nothing decodes them here.</summary>
        public int ReadData(int track, long positionUs, MediaFormatHolder formatHolder, SampleHolder sampleHolder, bool onlyReadDiscontinuity)
        {
            return SampleSource.EndOfStream;
        }

        public void SeekToUs(long positionUs)
        {
        }

        public void Release()
        {
            trackInfo = null;
        }
    }

    /// <summary>
    /// com.google.android.exoplayer.MediaCodecTrackRenderer: prepares its sample source and takes
    /// the track's duration from it. The internal members are how the stand-in player (ExoPlayerImpl)
    /// drives it, as the library's player does through package access.
    /// </summary>
    [Register("com/google/android/exoplayer/MediaCodecTrackRenderer", DoNotGenerateAcw = true)]
    public abstract partial class MediaCodecTrackRenderer : TrackRenderer
    {
        internal static new IntPtr java_class_handle;

        internal static new IntPtr class_ref
        {
            get { return JNIEnv.FindClass("com/google/android/exoplayer/MediaCodecTrackRenderer", ref java_class_handle); }
        }

        private readonly ISampleSource source;
        private long durationUs = UnknownTimeUs;

        protected MediaCodecTrackRenderer(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public MediaCodecTrackRenderer(ISampleSource source, Drm.IDrmSessionManager drmSessionManager, bool playClearSamplesWithoutKeys)
            : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            this.source = source;
        }

        protected abstract bool ProcessOutputBuffer(long positionUs, long elapsedRealtimeUs, global::Android.Media.MediaCodec codec, Java.Nio.ByteBuffer buffer, global::Android.Media.MediaCodec.BufferInfo bufferInfo, int bufferIndex, bool shouldSkip);

        protected override int DoPrepare()
        {
            if (!source.Prepare())
                return StateUnprepared;
            // Always reads track 0, where the library picks the track whose MIME type the renderer
            // handles.
            durationUs = source.GetTrackInfo(0).DurationUs;
            source.Enable(0, 0);
            return StatePrepared;
        }

        protected override long DurationUs
        {
            get { return durationUs; }
        }

        protected override long BufferedPositionUs
        {
            get { return source.BufferedPositionUs; }
        }

        protected override long CurrentPositionUs
        {
            // Fixed at 0, with IsEnded never true and IsReady always true, since nothing is
            // decoded; the audio subclass overrides position and end.
            get { return 0; }
        }

        protected override bool IsEnded
        {
            get { return false; }
        }

        protected override bool IsReady
        {
            get { return true; }
        }

        protected override void DoSomeWork(long positionUs, long elapsedRealtimeUs)
        {
            source.ContinueBuffering(positionUs);
        }

        protected override void SeekTo(long positionUs)
        {
            source.SeekToUs(positionUs);
        }

        protected override void OnStarted()
        {
        }

        protected override void OnStopped()
        {
        }

        protected override void OnReleased()
        {
            source.Release();
        }

        internal bool PrepareForPlayer() { return DoPrepare() == StatePrepared; }
        internal long PlayerDurationUs { get { return DurationUs; } }
        internal long PlayerPositionUs { get { return CurrentPositionUs; } }
        internal bool PlayerIsEnded { get { return IsEnded; } }
        internal bool PlayerIsTimeSource { get { return IsTimeSource; } }
        internal void PlayerSeekTo(long positionUs) { SeekTo(positionUs); }
        internal void PlayerStart() { OnStarted(); }
        internal void PlayerStop() { OnStopped(); }
        internal void PlayerRelease() { OnReleased(); }
    }

    /// <summary>
    /// com.google.android.exoplayer.MediaCodecAudioTrackRenderer: the playback clock. Its position
    /// runs from the last seek while started and stops at the track's end.
    /// </summary>
    [Register("com/google/android/exoplayer/MediaCodecAudioTrackRenderer", DoNotGenerateAcw = true)]
    public partial class MediaCodecAudioTrackRenderer : MediaCodecTrackRenderer
    {
        private readonly Stopwatch clock = new Stopwatch();
        private long basePositionUs;

        public MediaCodecAudioTrackRenderer(ISampleSource source, Drm.IDrmSessionManager drmSessionManager, bool playClearSamplesWithoutKeys)
            : base(source, drmSessionManager, playClearSamplesWithoutKeys)
        {
        }

        protected override bool IsTimeSource
        {
            get { return true; }
        }

        protected override long CurrentPositionUs
        {
            get
            {
                // Time comes from the stopwatch, not from the AudioTrack's playback head as in the
                // library; it is capped at the duration, so 10 s into a 4 s track reads 4000000.
                long positionUs = basePositionUs + (long)(clock.Elapsed.TotalMilliseconds * 1000);
                return DurationUs >= 0 ? Math.Min(positionUs, DurationUs) : positionUs;
            }
        }

        protected override bool IsEnded
        {
            get { return DurationUs >= 0 && CurrentPositionUs >= DurationUs; }
        }

        protected override void SeekTo(long positionUs)
        {
            base.SeekTo(positionUs);
            basePositionUs = positionUs;
            if (clock.IsRunning)
                clock.Restart();
            else
                clock.Reset();
        }

        protected override void OnStarted()
        {
            clock.Start();
        }

        protected override void OnStopped()
        {
            basePositionUs = CurrentPositionUs;
            clock.Reset();
        }

        /// <summary>Consumes every decoded buffer (no audio output here).</summary>
        protected override bool ProcessOutputBuffer(long positionUs, long elapsedRealtimeUs, global::Android.Media.MediaCodec codec, Java.Nio.ByteBuffer buffer, global::Android.Media.MediaCodec.BufferInfo bufferInfo, int bufferIndex, bool shouldSkip)
        {
            return true;
        }
    }
}
