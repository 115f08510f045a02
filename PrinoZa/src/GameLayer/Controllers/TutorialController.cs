/*
 * Runs a tutorial as a queue of sections whose head is the current section. Changing
 * CurrentSection finishes the old section, starts the new one and raises CurrentSectionChanged, in
 * that order. SetSections fills the queue and must come before OnSectionFinished or
 * OnSectionFailed, which read it; finishing pops the head, failing pushes a failed section in
 * front so the same section follows again. Editing, loading or ending a game clears the queue.
 */
using System;
using PrinoZa.MenuLayer.Controllers;
using PrinoZa.Tutorials.Section;
using System.Collections.Generic;
using PrinoZa.GameScreen;

namespace PrinoZa.GameLayer.Controllers
{
    public class TutorialController : InterfaceController<Game>
    {
        public event EventHandler CurrentSectionChanged;

        private LinkedList<Section> sections;

        private Section currentSection;
        public Section CurrentSection
        {
            get
            {
                return this.currentSection;
            }
            private set
            {
                if (this.currentSection != value)
                {
                    if (this.currentSection != null)
                        this.currentSection.OnFinished();

                    this.currentSection = value;

                    if (this.currentSection != null)
                        this.currentSection.OnStarted(this);

                    if (this.CurrentSectionChanged != null)
                        this.CurrentSectionChanged(this, EventArgs.Empty);
                }
            }
        }

        public bool AutoPlay
        {
            get
            {
                return this.CurrentSection is AutoPlaySection;
            }
        }

        public TutorialController(Game parent)
            : base(parent)
        {
            this.Game.GameStateChanged += this.Game_GameStateChanged;
        }

        private void Game_GameStateChanged(object sender, EventArgs e)
        {
            if (this.Game.GameMode == GameMode.Editing || this.Game.GameState == GameState.Loading || this.Game.GameState == GameState.Ended)
            {
                this.sections = null;
                this.CurrentSection = null;
            }
        }

        public void SetSections(IList<Section> sections)
        {
            this.sections = new LinkedList<Section>(sections);
            // Starts the first section directly, without the seek and pause handling of
            // StartSection; an empty list has no first node to read.
            this.CurrentSection = this.sections.First.Value;
        }

        private void StartSection()
        {
            this.CurrentSection = this.sections.First.Value;

            if (this.Game.MediaPlayer.CanSeek)
            {
                if (this.CurrentSection.StartTime != null)
                {
                    var playPosition = this.Game.MediaPlayer.PlayPosition;
                    // Seeks only when the media is more than 0.1 s away from the section's start,
                    // so small drift causes no jump.
                    if (Math.Abs(playPosition.TotalSeconds - this.CurrentSection.StartTime.Value.TotalSeconds) > 0.1)
                        this.Game.MediaPlayer.PlayPosition = this.CurrentSection.StartTime.Value;
                }
            }

            // A pause section halts the music; any other section resumes it if the game was
            // paused.
            if (this.CurrentSection is PauseSection)
                Game.MediaPlayer.Pause();
            else if (this.Game.GameState == GameState.Paused)
                this.Game.MediaPlayer.Resume();
        }

        public void OnSectionFailed()
        {
            // The failed section takes the current head's start time and goes in front of it, so
            // once it finishes the same section runs again from its start.
            this.sections.AddFirst(new FailedSection(this.sections.First.Value.StartTime));
            this.StartSection();
        }

        public void OnSectionFinished()
        {
            this.sections.RemoveFirst();

            // Removing the last section sets CurrentSection to null, which finishes it without
            // starting another.
            if (this.sections.Count > 0)
                this.StartSection();
            else
                this.CurrentSection = null;
        }
    }
}
