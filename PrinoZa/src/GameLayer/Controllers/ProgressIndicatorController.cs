/*
 * Feeds the song progress bar. Position is a 0–1 fraction of the song or of the current tutorial
 * play section. OnSeek maps a bar position back to a song time, only in edit mode with a seekable
 * player.
 */
using System;
using Microsoft.Xna.Framework;
using PrinoZa.GameScreen;
using PrinoZa.MenuLayer.Controllers;
using PrinoZa.Tutorials.Section;

namespace PrinoZa.GameLayer.Controllers
{
    public class ProgressIndicatorController : InterfaceController<Game>
    {
        public bool SeekEnabled
        {
            get { return Game.GameMode == GameMode.Editing && Game.MediaPlayer != null && Game.MediaPlayer.CanSeek; }
        }

        public bool Visible
        {
            get { return Game.SongDescription != null && Game.SongDescription.Duration.Ticks > 0; }
        }

        public float Position
        {
            get
            {
                if (!Visible) return 0f;

                // During a timed tutorial play section the bar measures that section alone. For
                // example, a StartTime of 10 s, an EndTime of 30 s and a position of 15 s give
                // 5/20 = 0.25.
                var playSection = Game.TutorialController.CurrentSection as PlaySection;
                if (playSection != null && playSection.StartTime != null)
                {
                    var playPosition = Game.PlayPosition;

                    return
                        MathHelper.Clamp(
                            (float)
                            (playPosition.Ticks - playSection.StartTime.Value.Ticks)/
                            (playSection.EndTime.Ticks - playSection.StartTime.Value.Ticks), 0f, 1f);
                }

                // Any other tutorial section shows an empty bar.
                if (Game.TutorialController.CurrentSection != null)
                    return 0f;

                var playPosition2 = Game.PlayPosition;

                return MathHelper.Clamp((float) playPosition2.Ticks/Game.SongDescription.Duration.Ticks, 0f, 1f);
            }
        }

        public ProgressIndicatorController(Game parent) : base(parent)
        {
            // Every game state change notifies bindings, since Position and Visible are computed
            // rather than stored.
            Game.GameStateChanged += (sender, args) => OnPropertyChanged();
        }

        public void OnSeek(float t)
        {
            if (!SeekEnabled) return;
            // t is a fraction of the song duration; 0.5 of a 180-second song seeks to 90 seconds.
            Game.MediaPlayer.PlayPosition = new TimeSpan((long)(t*Game.SongDescription.Duration.Ticks));
        }
    }
}
