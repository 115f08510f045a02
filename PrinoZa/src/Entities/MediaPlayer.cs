/*
 * Defines the platform-neutral base for the game's music players. Subclasses supply the playback
 * calls and Convert, and they set IsPlaying, which raises IsPlayingChanged only when the value
 * changes. Game activation and deactivation both pause playback, but only while GameHasControl is
 * true. Play attaches those handlers and records the song, and Release detaches them and clears
 * it. Restart relies on CanSeek to choose between seeking and replaying.
 */
namespace PrinoZa.Entities
{
    using System;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Content;
    using DalviLia.Framework.Forms;

    public abstract class MediaPlayer : UIElement
    {
        public event EventHandler Ended;

        public event EventHandler Failed;

        public event EventHandler IsPlayingChanged;

        private bool isPlaying;

        public abstract bool CanSeek { get; }

        public static bool GameHasControl
        {
            // Reads the XNA media player flag, which is false while another app controls music
            // playback.
            get { return Microsoft.Xna.Framework.Media.MediaPlayer.GameHasControl; }
        }

        public virtual TimeSpan Delay
        {
            get { return TimeSpan.Zero; }
        }

        public abstract TimeSpan Duration { get; }

        public virtual TimeSpan PlayPosition { get; set; }

        public bool IsPlaying
        {
            get
            {
                return isPlaying;
            }

            protected set
            {
                if (isPlaying != value)
                {
                    isPlaying = value;
                    if (IsPlayingChanged != null)
                        IsPlayingChanged(this, EventArgs.Empty);
                }
            }
        }

        public ContentManager Content { get; private set; }

        public SongDescription SongDescription { get; private set; }

        public MediaPlayer()
        {
            // The player gets its own ContentManager but uses the same root directory as the
            // game's content.
            Content = new ContentManager(Game.Services);
            Content.RootDirectory = Game.Content.RootDirectory;

            // Both handlers are attached in the constructor, detached on Release and re-attached on Play.
            Game.Activated += Game_Activated;
            Game.Deactivated += Game_Deactivated;
        }

        /// <summary>
        /// A shared, mutable threshold of 50 ms.
        /// </summary>
        public static TimeSpan SyncThreshold = TimeSpan.FromMilliseconds(50);

        protected void FireEnded(EventArgs e)
        {
            if (Ended != null)
                Ended(this, e);
        }

        protected void FireFailed(EventArgs e)
        {
            if (Failed != null)
                Failed(this, e);
        }

        private void Game_Activated(object sender, EventArgs e)
        {
            if (GameHasControl)
                OnActivated(e);
        }

        private void Game_Deactivated(object sender, EventArgs e)
        {
            if (GameHasControl)
                OnDeactivated(e);
        }

        protected abstract bool Convert();

        protected virtual void OnActivated(EventArgs e)
        {
            // Returning to the game leaves the music paused; something must call Resume to
            // continue.
            Pause();
        }

        protected virtual void OnDeactivated(EventArgs e)
        {
            Pause();
        }

        public abstract void Pause();

        public virtual void Play(SongDescription song)
        {
            // Removing first means repeated Play calls leave each handler attached once; removing
            // a handler that isn't attached has no effect.
            Game.Activated -= Game_Activated;
            Game.Deactivated -= Game_Deactivated;
            Game.Activated += Game_Activated;
            Game.Deactivated += Game_Deactivated;
            SongDescription = song;
        }

        public virtual void Release()
        {
            Game.Activated -= Game_Activated;
            Game.Deactivated -= Game_Deactivated;
            SongDescription = null;
        }

        public abstract void Resume();

        public void Restart()
        {
            if (CanSeek)
            {
                Pause();
                // Seekable players pause before moving to zero, so Restart leaves playback paused
                // at the start.
                PlayPosition = TimeSpan.Zero;
            }
            else
            {
                // Players that can't seek reload the current song and pause it, which gives the
                // same paused-at-start result.
                Play(SongDescription);
                Pause();
            }
        }

        public abstract void Stop();
    }
}
