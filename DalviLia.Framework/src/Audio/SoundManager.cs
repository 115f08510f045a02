/*
 * Plays a looping list of songs through MediaPlayer and switches sound-effect volume on and off
 * for a game. AddSong appends content paths, and while music is enabled Start either plays the
 * next song or resumes a paused one. The constructor wires MusicEnabledChanged and
 * EffectsEnabledChanged to ToggleMusic and ToggleEffects, so setting either property drives
 * playback or the master volume. MediaStateChanged moves to the next song when one ends.
 * Deactivating the game pauses the music, and activating it resumes playback or re-applies the
 * disabled state.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace DalviLia.Framework.Audio
{
    public class SoundManager : GameComponent
    {
        public ContentManager Content { get; private set; }

        private Song currentSong;
        /// <summary>
        /// Index in songs of the song last loaded; PlayNext increments it before loading.
        /// </summary>
        private int playingSong;
        private List<string> songs;

        public event EventHandler EffectsEnabledChanged;
        public event EventHandler MusicEnabledChanged;

        private bool effectsEnabled = true;
        public bool EffectsEnabled
        {
            get
            {
                return this.effectsEnabled;
            }

            set
            {
                if (this.effectsEnabled != value)
                {
                    this.effectsEnabled = value;
                    if (this.EffectsEnabledChanged != null)
                    {
                        this.EffectsEnabledChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        private bool musicEnabled = true;
        public bool MusicEnabled
        {
            get
            {
                // Reads false while another app controls the media player, even when musicEnabled
                // is true.
                return this.musicEnabled && MediaPlayer.GameHasControl;
            }

            set
            {
                if (MediaPlayer.GameHasControl)
                {
                    if (this.musicEnabled != value)
                    {
                        this.musicEnabled = value;
                        if (this.MusicEnabledChanged != null)
                        {
                            this.MusicEnabledChanged(this, EventArgs.Empty);
                        }
                    }
                }
                else if (value && !MessageBox.IsVisible)
                {
                    // When another app's music is playing, turning music on asks the user instead;
                    // only answer 0 ("Yes") starts the playlist, sets the flag and raises the
                    // event, while any other answer or a null result changes nothing. The
                    // IsVisible check keeps a second box from opening, and turning music off in
                    // this state does nothing.
                    MessageBox.Show(
                        "Stop music?",
                        "Do you want to stop currently played music?",
                        new string[] { "Yes", "No" }).ContinueWith(task =>
                        {
                            int? choice = task.Result;
                            if (choice == 0)
                            {
                                this.PlayNext();
                                this.musicEnabled = true;
                                if (this.MusicEnabledChanged != null)
                                {
                                    this.MusicEnabledChanged(this, EventArgs.Empty);
                                }
                            }
                        });
                }
            }
        }

        public SoundManager(Game game)
            : base(game)
        {
            this.Content = new ContentManager(base.Game.Services);
            this.Content.RootDirectory = "Content";

            this.songs = new List<string>();
            // Starts at -1, so the first PlayNext computes (-1 + 1) % Count = 0 and plays the
            // first song added.
            this.playingSong = this.songs.Count - 1;

            MediaPlayer.MediaStateChanged += MediaPlayer_MediaStateChanged;

            // These subscriptions turn the property setters into actual playback and volume
            // changes.
            this.MusicEnabledChanged += this.ToggleMusic;
            this.EffectsEnabledChanged += this.ToggleEffects;
            base.Game.Activated += this.GameActivated;
            base.Game.Deactivated += this.GameDeactivated;
        }

        private void ToggleEffects(object sender, EventArgs e)
        {
            // Applies to every SoundEffect at once: full volume when enabled, silent when
            // disabled.
            SoundEffect.MasterVolume = this.EffectsEnabled ? 1.0f : 0.0f;
        }

        private void ToggleMusic(object sender, EventArgs e)
        {
            if (this.MusicEnabled)
            {
                this.Start();
            }
            else
            {
                if (MediaPlayer.State == MediaState.Playing)
                {
                    MediaPlayer.Pause();
                }
            }
        }

        private void MediaPlayer_MediaStateChanged(object sender, EventArgs e)
        {
            // Ignores state changes while the game is inactive or music is off, so the pause from
            // GameDeactivated does not skip or restart songs.
            if (base.Game.IsActive && this.MusicEnabled)
            {
                if (MediaPlayer.State == MediaState.Stopped)
                {
                    this.PlayNext();
                }
                else if (MediaPlayer.State == MediaState.Paused)
                {
                    // A pause at position zero is handled as a finished song and moves to the next
                    // one; a pause partway through is resumed.
                    if (MediaPlayer.PlayPosition == TimeSpan.Zero)
                    {
                        this.PlayNext();
                    }
                    else
                    {
                        MediaPlayer.Resume();
                    }
                }
            }
        }

        private void PlayNext()
        {
            System.Diagnostics.Debug.WriteLine("PlayingNext");
            if (this.songs.Count > 0)
            {
                try
                {
                    // Wraps around the list, e.g. with 3 songs an index of 2 becomes 0.
                    this.playingSong = (this.playingSong + 1) % this.songs.Count;
                    this.currentSong = Content.Load<Song>(this.songs[this.playingSong]);
                    MediaPlayer.Play(this.currentSong);
                }
                catch (InvalidOperationException exception)
                {
                    // A song that fails to load or play is only logged; the index has already
                    // advanced, so the next call tries the following song.
                    System.Diagnostics.Debug.WriteLine(string.Format("Can't play song. Message: {0}", exception.Message));
                }
            }
        }

        private void Start()
        {
            System.Diagnostics.Debug.WriteLine("Trying to play");
            // Does nothing while a song is already Playing.
            if (MediaPlayer.State == MediaState.Stopped)
            {
                this.PlayNext();
            }
            else if (MediaPlayer.State == MediaState.Paused)
            {
                MediaPlayer.Resume();
            }
        }

        private void GameActivated(object sender, EventArgs e)
        {
            System.Diagnostics.Debug.WriteLine("GameActivated");
            if (this.MusicEnabled)
            {
                this.Start();
            }
            else
            {
                // Re-raises the event so that ToggleMusic pauses any song still playing when music
                // is disabled.
                if (this.MusicEnabledChanged != null)
                {
                    this.MusicEnabledChanged.Invoke(this, EventArgs.Empty);
                }
            }
        }

        private void GameDeactivated(object sender, EventArgs e)
        {
            System.Diagnostics.Debug.WriteLine("GameDeactivated");
            // Pauses only when the game owns the player, so another app's music is left running.
            if (MediaPlayer.GameHasControl)
            {
                MediaPlayer.Pause();
            }
        }

        public void AddSong(string path)
        {
            this.songs.Add(path);

            // Adding the first song while music is enabled and the player is stopped starts it
            // immediately.
            if (this.MusicEnabled)
            {
                this.Start();
            }
        }
    }
}
