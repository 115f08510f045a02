/*
 * Plays songs on Android through ExoPlayer, adapting it to the shared MediaPlayer base. Play picks
 * one of three audio sources, wraps it in a single audio renderer and prepares the player. Each
 * frame, Update polls ExoPlayer for the playing flag and current position, and the base class
 * stores both. A nested listener turns player errors into the Failed event and the ended state
 * into the Ended event. The ExoPlayer instance exists from construction until Dispose releases it
 * and sets it to null.
 */
namespace PrinoZa.Entities
{
    using System;
    using Android.Content.Res;
    using Com.Google.Android.Exoplayer;
    using Com.Google.Android.Exoplayer.Drm;
    using Microsoft.Xna.Framework;

    public class AndroidMediaPlayer : MediaPlayer
    {
        private Listener listener;

        private IExoPlayer player;

        public override bool CanSeek
        {
            get { return true; }
        }

        public override TimeSpan Duration
        {
            get
            {
                return TimeSpan.FromMilliseconds(player.Duration);
            }
        }

        /// <summary>
        /// The getter returns the value cached by Update, so a seek shows up in it only after the
        /// next Update.
        /// </summary>
        public override TimeSpan PlayPosition
        {
            get
            {
                return base.PlayPosition;
            }

            set
            {
                // The target is clamped to the track length, so with a duration of 180000 ms a
                // request for 200000 ms seeks to 180000, and −500 ms seeks to 0.
                player.SeekTo(MathHelper.Clamp((int)value.TotalMilliseconds, 0, (int)player.Duration));
            }
        }

        public AndroidMediaPlayer()
        {
            listener = new Listener(this);
            player = ExoPlayerFactory.NewInstance(1);
            player.AddListener(listener);
        }

        public override void Play(SongDescription songDescription)
        {
            base.Play(songDescription);
            // The previous source is stopped and rewound before a new renderer is prepared, so a
            // second Play starts the new song from the beginning.
            player.Stop();
            player.SeekTo(0);

            FrameworkSampleSource sampleSource;

            var featured = songDescription as FeaturedSong;
            if (featured != null)
            {
                sampleSource = new FrameworkSampleSource(Game.Activity, Android.Net.Uri.Parse(featured.GetFilePath()), null, 1);
            }
            else if (songDescription.Song != null)
            {
                sampleSource = new FrameworkSampleSource(Game.Activity, SongDescription.Song.AssetUri, null, 1);
            }
            else
            {
                // Note:
                // Providing "file://Dummy" as uri prefix, because an absolute Uri requires
                // host information to be supplied. This host Dummy is never used: only the
                // unescaped path below is (Uri.LocalPath would give a UNC path \\dummy\... here).

                var uri = new  Uri("file://Dummy/" + Content.RootDirectory + '/' + Uri.EscapeUriString(songDescription.AssetName.Replace('\\', '/')) + ".m4a");
                // Substring(1) drops the leading slash of the path, since asset paths are
                // relative.
                var resource = Game.Activity.Assets.OpenFd(Uri.UnescapeDataString(uri.AbsolutePath).Substring(1));
                sampleSource = new FrameworkSampleSource(resource.FileDescriptor, resource.StartOffset, resource.Length, 1);
            }

            var audioRenderer = new MediaCodecAudioTrackRenderer(sampleSource, null, true);

            player.Prepare(new TrackRenderer[] {audioRenderer});
            player.PlayWhenReady = true;
            
            // Resets the cached position so that readers see zero until Update reads the real
            // position from the player.
            base.PlayPosition = TimeSpan.Zero;
        }

        public override void Pause()
        {
            player.PlayWhenReady = false;
        }

        public override void Resume()
        {
            // A finished track can't continue, so Resume rewinds it first and it plays again from
            // the start.
            if (player.PlaybackState == (int)ExoPlayerState.Ended)
                player.SeekTo(0);
            player.PlayWhenReady = true;
        }

        public override void Release()
        {
            base.Release();
            player.Stop();
        }

        public override void Stop()
        {
            Pause();
        }

        protected override bool Convert()
        {
            // Buffering or preparing counts as not playing, even when playback is requested.
            return player.PlaybackState == (int)ExoPlayerState.Ready && player.PlayWhenReady;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            Release();
            if (player != null)
            {
                player.Release();
                player = null;
            }
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            // Setting IsPlaying raises IsPlayingChanged only when the polled value differs from
            // the stored one.
            IsPlaying = Convert();
            base.PlayPosition = TimeSpan.FromMilliseconds(player.CurrentPosition);
        }

        /// <summary>
        /// These values are compared against the integer PlaybackState and the playbackState
        /// callback argument.
        /// </summary>
        private enum ExoPlayerState
        {
            Idle = 1,
            Preparing = 2,
            Buffering = 3,
            Ready = 4,
            Ended = 5,
            UnknownTime = -1,
        }

        private class Listener :  Java.Lang.Object, IExoPlayerListener
        {
            private AndroidMediaPlayer mediaPlayer;

            public Listener(AndroidMediaPlayer mediaPlayer)
            {
                this.mediaPlayer = mediaPlayer;
            }

            public void OnPlayWhenReadyCommitted()
            {
                
            }

            public void OnPlayerError(ExoPlaybackException p0)
            {
                mediaPlayer.FireFailed(new DrmEventArgs());
            }

            public void OnPlayerStateChanged(bool playWhenReady, int playbackState)
            {
                // Other state changes are ignored, so only the ended state reaches MediaPlayer
                // listeners.
                if (playbackState == (int) ExoPlayerState.Ended)
                    mediaPlayer.FireEnded(EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// Carries no data and is the argument type passed with Failed when the player reports an
    /// error.
    /// </summary>
    public class DrmEventArgs : EventArgs
    {
        
    }
}
