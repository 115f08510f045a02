// Stand-in for ExoPlayer's ExoPlayer.Factory and its player (ExoPlayerImpl with its internal
// playback thread). The player keeps the library's states (idle 1, preparing 2, buffering 3,
// ready 4, ended 5) and calls its listeners as the library does; it drives the renderers of the
// stand-in audio path (AudioPath.cs) on the caller's thread, and its position is the time-source
// renderer's clock. A state is brought up to date whenever the player is asked for it.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Runtime;

namespace Com.Google.Android.Exoplayer
{
    /// <summary>com.google.android.exoplayer.ExoPlayer$Factory.</summary>
    [Register("com/google/android/exoplayer/ExoPlayer$Factory", DoNotGenerateAcw = true)]
    public sealed partial class ExoPlayerFactory : Java.Lang.Object
    {
        public static IExoPlayer NewInstance(int rendererCount)
        {
            return new ExoPlayerImpl(rendererCount);
        }
    }

    internal sealed class ExoPlayerImpl : Java.Lang.Object, IExoPlayer
    {
        private const int StateIdle = 1;
        private const int StatePreparing = 2;
        private const int StateBuffering = 3;
        private const int StateReady = 4;
        private const int StateEnded = 5;
        private const long UnknownTime = -1;

        private readonly List<IExoPlayerListener> listeners = new List<IExoPlayerListener>();
        private readonly bool[] rendererEnabled;
        private MediaCodecTrackRenderer[] renderers = new MediaCodecTrackRenderer[0];
        private int playbackState = StateIdle;
        private bool playWhenReady;
        private bool running;
        private long positionMs;
        private long durationMs = UnknownTime;

        public ExoPlayerImpl(int rendererCount)
        {
            rendererEnabled = Enumerable.Repeat(true, rendererCount).ToArray();
        }

        public int PlaybackState
        {
            get
            {
                Update();
                return playbackState;
            }
        }

        public bool PlayWhenReady
        {
            get { return playWhenReady; }
            set
            {
                if (playWhenReady == value)
                    return;
                Update();
                playWhenReady = value;
                UpdateClock();
                foreach (var listener in listeners.ToArray())
                    listener.OnPlayerStateChanged(playWhenReady, playbackState);
                foreach (var listener in listeners.ToArray())
                    listener.OnPlayWhenReadyCommitted();
            }
        }

        public bool IsPlayWhenReadyCommitted
        {
            // Always true, since nothing is queued; the library's stays false until its playback
            // thread has taken the new value.
            get { return true; }
        }

        public long Duration
        {
            get { return durationMs; }
        }

        public long CurrentPosition
        {
            get
            {
                Update();
                return Position;
            }
        }

        private long Position
        {
            get
            {
                var clock = TimeSource;
                return clock == null ? positionMs : clock.PlayerPositionUs / 1000;
            }
        }

        public long BufferedPosition
        {
            get { return durationMs; }
        }

        public int BufferedPercentage
        {
            // Fixed at 100, and BufferedPosition is simply the duration; the library works both
            // out from the renderers' buffered positions.
            get { return 100; }
        }

        public global::Android.OS.Looper PlaybackLooper
        {
            // The main looper, as there is no playback thread; the library returns its playback
            // thread's looper.
            get { return global::Android.OS.Looper.MainLooper; }
        }

        private MediaCodecTrackRenderer TimeSource
        {
            get { return renderers.FirstOrDefault(r => r.PlayerIsTimeSource); }
        }

        public void AddListener(IExoPlayerListener listener)
        {
            listeners.Add(listener);
        }

        public void RemoveListener(IExoPlayerListener listener)
        {
            listeners.Remove(listener);
        }

        public bool GetRendererEnabled(int rendererIndex)
        {
            return rendererEnabled[rendererIndex];
        }

        public void SetRendererEnabled(int rendererIndex, bool enabled)
        {
            rendererEnabled[rendererIndex] = enabled;
        }

        /// <summary>Prepares the renderers; a source that cannot be read is reported through OnPlayerError and leaves the player idle.</summary>
        public void Prepare(params TrackRenderer[] trackRenderers)
        {
            StopRenderers();
            // Only MediaCodecTrackRenderer instances are kept and driven; the library prepares any
            // TrackRenderer it is given.
            renderers = trackRenderers.Where((r, i) => i >= rendererEnabled.Length || rendererEnabled[i]).OfType<MediaCodecTrackRenderer>().ToArray();
            SetState(StatePreparing);
            try
            {
                long durationUs = TrackRenderer.UnknownTimeUs;
                foreach (var renderer in renderers)
                {
                    if (!renderer.PrepareForPlayer())
                        throw new ExoPlaybackException("Renderer could not be prepared.");
                    durationUs = Math.Max(durationUs, renderer.PlayerDurationUs);
                    renderer.PlayerSeekTo(positionMs * 1000);
                }
                durationMs = durationUs == TrackRenderer.UnknownTimeUs ? UnknownTime : durationUs / 1000;
            }
            catch (Exception e)
            {
                var error = e as ExoPlaybackException ?? new ExoPlaybackException(e);
                foreach (var listener in listeners.ToArray())
                    listener.OnPlayerError(error);
                StopRenderers();
                SetState(StateIdle);
                return;
            }
            SetState(StateBuffering);
            // Preparation is done before Prepare returns, going straight through buffering to
            // ready, whereas the library prepares on its playback thread and reports the states
            // later.
            SetState(StateReady);
        }

        /// <summary>A seek while ready or ended goes through buffering back to ready.</summary>
        public void SeekTo(long positionMs)
        {
            this.positionMs = positionMs;
            foreach (var renderer in renderers)
                renderer.PlayerSeekTo(positionMs * 1000);
            if (playbackState == StateReady || playbackState == StateEnded)
            {
                SetState(StateBuffering);
                SetState(StateReady);
            }
        }

        /// <summary>Back to idle; the position is kept.</summary>
        public void Stop()
        {
            positionMs = Position;
            StopRenderers();
            SetState(StateIdle);
        }

        public void Release()
        {
            positionMs = Position;
            StopRenderers();
            playbackState = StateIdle;
            listeners.Clear();
        }

        public void SendMessage(IExoPlayerExoPlayerComponent target, int messageType, Java.Lang.Object message)
        {
            // Delivered at once on the caller's thread, where the library posts it to its playback
            // thread.
            target.HandleMessage(messageType, message);
        }

        public void BlockingSendMessage(IExoPlayerExoPlayerComponent target, int messageType, Java.Lang.Object message)
        {
            target.HandleMessage(messageType, message);
        }

        /// <summary>The playback ends once every renderer has reached the end of its track.</summary>
        private void Update()
        {
            if (playbackState == StateReady && renderers.Length > 0 && renderers.All(r => r.PlayerIsEnded))
                SetState(StateEnded);
        }

        private void SetState(int state)
        {
            if (playbackState == state)
                return;
            playbackState = state;
            UpdateClock();
            foreach (var listener in listeners.ToArray())
                listener.OnPlayerStateChanged(playWhenReady, playbackState);
        }

        /// <summary>The renderers run only while the player is ready and set to play.</summary>
        private void UpdateClock()
        {
            bool run = playbackState == StateReady && playWhenReady;
            if (run == running)
                return;
            running = run;
            foreach (var renderer in renderers)
            {
                if (run)
                    renderer.PlayerStart();
                else
                    renderer.PlayerStop();
            }
        }

        private void StopRenderers()
        {
            if (running)
            {
                running = false;
                foreach (var renderer in renderers)
                    renderer.PlayerStop();
            }
            foreach (var renderer in renderers)
                renderer.PlayerRelease();
            renderers = new MediaCodecTrackRenderer[0];
            durationMs = UnknownTime;
        }
    }
}
