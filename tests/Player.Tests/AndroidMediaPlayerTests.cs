/*
 * Plays bundled test files through AndroidMediaPlayer and checks duration, pause and resume, seek
 * clamping, the Ended and Failed events, and reuse of one player for another song. GameFixture
 * builds one headless game with a screen manager for the test class, with the SDL and OpenAL
 * drivers set to offscreen and null before the game exists. xUnit makes a new test class instance,
 * and with it a new player and zeroed counters, for each test. Position and events are read after
 * Update, so the tests sleep and poll through PositionAfter.
 */
using System;
using System.Threading;
using DalviLia.Framework.Forms;
using DalviLia.Framework.Input;
using DalviLia.Framework.Threading;
using Microsoft.Xna.Framework;
using PrinoZa.Entities;
using Xunit;

namespace Player.Tests
{
    /// <summary>One headless game with its screen manager, as PrinoZa sets them up, shared by the tests.</summary>
    public sealed class GameFixture : IDisposable
    {
        public GameFixture()
        {
            // The drivers are set before the Game is constructed, so that it starts without a
            // display or a sound device.
            Environment.SetEnvironmentVariable("SDL_VIDEODRIVER", "offscreen");
            Environment.SetEnvironmentVariable("ALSOFT_DRIVERS", "null");
            // As on the phone: the activity exists (Game.Activity) before the game is made.
            Game.Activity = new AndroidGameActivity();
            Game = new Game();
            Game.Content.RootDirectory = "Content/480p";
            new ScreenManager(new InputManager(new Dispatcher(Game)), null, new Size(800, 480));
        }

        public Game Game { get; private set; }

        public void Dispose()
        {
            Game.Dispose();
        }
    }

    /// <summary>
    /// Songs played through AndroidMediaPlayer (created as GameLayer.Game creates it) on the
    /// stand-in ExoPlayer, polled by Update as the emitter screen does every frame.
    /// </summary>
    public class AndroidMediaPlayerTests : IClassFixture<GameFixture>
    {
        /// <summary>
        /// One default GameTime is passed to every Update call.
        /// </summary>
        private static readonly GameTime Frame = new GameTime();

        private readonly AndroidMediaPlayer player = new AndroidMediaPlayer();
        private int ended;
        private int failed;
        private int isPlayingChanged;

        /// <summary>
        /// Taking the fixture makes xUnit build the game before this instance, and so before the
        /// player field, exists. The handlers count the events raised during one test.
        /// </summary>
        public AndroidMediaPlayerTests(GameFixture fixture)
        {
            player.Ended += (s, e) => ended++;
            player.Failed += (s, e) => failed++;
            player.IsPlayingChanged += (s, e) => isPlayingChanged++;
        }

        private static SongDescription Bundled(string name)
        {
            // The duration is given as zero. The tests expect the player to take it from the file
            // instead.
            return new SongDescription("Artist", "Title", "Album", TimeSpan.Zero, "Test/" + name);
        }

        /// <summary>
        /// Sleeps, then polls once with Update and returns the position in ms. With 0 it only
        /// polls.
        /// </summary>
        private double PositionAfter(int milliseconds)
        {
            Thread.Sleep(milliseconds);
            player.Update(Frame);
            return player.PlayPosition.TotalMilliseconds;
        }

        [Fact]
        public void BundledSongPlaysWithTheDurationOfItsFile()
        {
            player.Play(Bundled("Silence"));
            player.Update(Frame);

            Assert.Equal(TimeSpan.FromSeconds(2), player.Duration);
            Assert.True(player.IsPlaying);
            // Play followed by one Update raises IsPlayingChanged exactly once.
            Assert.Equal(1, isPlayingChanged);
            // After 150 ms of sleep, anything from 100 to 1000 ms is accepted, which leaves room
            // for start-up delay and timing slack.
            Assert.InRange(PositionAfter(150), 100, 1000);
        }

        [Fact]
        public void PauseHoldsThePositionAndResumeGoesOn()
        {
            player.Play(Bundled("Silence"));
            PositionAfter(100);

            player.Pause();
            player.Update(Frame);
            var paused = player.PlayPosition.TotalMilliseconds;
            Assert.False(player.IsPlaying);
            // While paused, 100 ms of sleep must leave the position exactly where it was.
            Assert.Equal(paused, PositionAfter(100));

            player.Resume();
            // After Resume, at least 50 of the 100 slept ms must show up as progress.
            Assert.InRange(PositionAfter(100), paused + 50, paused + 1000);
            Assert.True(player.IsPlaying);
        }

        [Fact]
        public void SeekIsClampedToTheSong()
        {
            player.Play(Bundled("Silence"));

            player.PlayPosition = TimeSpan.FromSeconds(1);
            Assert.InRange(PositionAfter(0), 1000, 1500);
            player.PlayPosition = TimeSpan.FromSeconds(-5);
            // A negative seek lands at the start of the song: 0 to 500 ms.
            Assert.InRange(PositionAfter(0), 0, 500);
            player.PlayPosition = TimeSpan.FromSeconds(10);
            // A seek past the 2 s file lands exactly on the duration, 2000 ms.
            Assert.Equal(2000, PositionAfter(0));
        }

        [Fact]
        public void EndedIsRaisedOnceWhenThePositionReachesTheDuration()
        {
            player.Play(Bundled("Silence"));
            player.PlayPosition = TimeSpan.FromMilliseconds(1900);
            player.Update(Frame);
            // At 1900 ms the 2000 ms duration is not yet reached, so Ended has not been raised.
            Assert.Equal(0, ended);

            // 200 ms later the position stops at 2000, Ended is raised once, and playback stops.
            Assert.Equal(2000, PositionAfter(200));
            Assert.Equal(1, ended);
            Assert.False(player.IsPlaying);
            PositionAfter(50);
            // A further poll at the end does not raise Ended a second time.
            Assert.Equal(1, ended);
        }

        [Fact]
        public void ResumeAfterTheEndStartsFromTheBeginning()
        {
            player.Play(Bundled("Silence"));
            player.PlayPosition = TimeSpan.FromMilliseconds(1950);
            PositionAfter(100);
            Assert.Equal(1, ended);

            player.Resume();
            // Resume after Ended starts again from 0 rather than staying at 2000.
            Assert.InRange(PositionAfter(0), 0, 500);
            Assert.True(player.IsPlaying);
            Assert.InRange(PositionAfter(100), 50, 1000);
        }

        [Fact]
        public void AnotherSongRestartsTheSamePlayer()
        {
            player.Play(Bundled("Silence"));
            player.PlayPosition = TimeSpan.FromMilliseconds(1500);
            PositionAfter(0);

            player.Play(Bundled("Other"));
            // The same player takes the 3 s duration of the new file.
            Assert.Equal(TimeSpan.FromSeconds(3), player.Duration);
            Assert.InRange(PositionAfter(0), 0, 500);
            Assert.True(player.IsPlaying);
        }

        [Fact]
        public void SongThatIsNotAnMp4RaisesFailed()
        {
            player.Play(Bundled("NotAudio"));
            player.Update(Frame);

            // A file that cannot be played raises Failed once and leaves the player stopped.
            Assert.Equal(1, failed);
            Assert.False(player.IsPlaying);
        }
    }
}
