/*
 * Keeps the running score, combo, health and star-score state of one game and updates it from hits
 * and misses reported through ParticleHit, ParticleMissed and CursorMissed. Each property setter
 * raises its change event only when the value really changes, and the controller listens to its
 * own events: every tenth consecutive note hit sets the multiplier, any loss of health banks the
 * combo into Score, and health changes drive the low-health feedback or stop the game. Reset must
 * run before a game, since it sets the multiplier to 1 and health to 0.5. While star score is
 * active, CheckStarScoreActive has to be called repeatedly so the star bar drains and switches
 * off.
 */
using Microsoft.Xna.Framework;
using PrinoZa.Entities;
using PrinoZa.GameScreen;
using PrinoZa.MenuLayer.Controllers;
using PrinoZa.Tutorials.Section;
using System;

namespace PrinoZa.GameLayer.Controllers
{
    /// <summary>
    /// Verwaltet den Punktestand während eines Spiels.
    /// </summary>
    public class ScoreSystemController : InterfaceController<Game>
    {
        /// <summary>
        /// Ereignis, das ausgelöst wird, wenn sich der Punktestand ändert.
        /// </summary>
        public event EventHandler ScoreChanged;

        /// <summary>
        /// Ereignis, das ausgelöst wird, wenn sich die Anzahl der Kombopunkte ändert.
        /// </summary>
        public event EventHandler ComboChanged;

        /// <summary>
        /// Ereignis, das ausgelöst wird, wenn sich der Multiplikator für Kombopunkte ändert.
        /// </summary>
        public event EventHandler MultiplierChanged;

        /// <summary>
        /// Ereignis, das ausgelöst wird, wenn sich die Anzahl aufeinander folgender Trefferpartikel ändert.
        /// </summary>
        public event EventHandler ConsecutiveChanged;

        /// <summary>
        /// Ereignis, das ausgelöst wird, wenn sich die Gesundheit ändert.
        /// </summary>
        public event EventHandler HealthChanged;

        public event EventHandler StarScoreChanged;
        public event EventHandler StarScoreActiveChanged;

        /// <summary>
        /// Ereignis, das ausgelöst wird, wenn die Gesundheit abnimmt.
        /// </summary>
        public event EventHandler HealthDecreased;

        /// <summary>
        /// Ereignis, das ausgelöst wird, wenn eine Kombo endet.
        /// </summary>
        public event EventHandler<ComboFinishedEventArgs> ComboFinished;

        /// <summary>
        /// Running combo points not yet added to Score; FinishCombo banks them multiplied by
        /// Multiplier.
        /// </summary>
        private int combo;
        private int consecutive;
        private int multiplier;
        private int score;
        private float health;
        /// <summary>
        /// Fill level of the star bar from 0 to 1; while star score is active it instead holds the
        /// remaining share of the active time.
        /// </summary>
        private float starScore;
        private bool starScoreActive;
        /// <summary>
        /// Virtual start time of the active star phase, chosen so that the remaining share computed
        /// from it equals the bar level; hits on star notes move it later to extend the phase.
        /// </summary>
        private TimeSpan starScoreActivation;

        /// <summary>
        /// Highest Consecutive value reached since the last Reset; unlike Consecutive it is not
        /// cleared when a combo ends.
        /// </summary>
        public int MaxConsecutive { get; private set; }
        /// <summary>
        /// Counts only hits on the first control point of a note, not swipe hits, and feeds
        /// HitRate.
        /// </summary>
        public int HitCount { get; private set; }

        /// <summary>
        /// Aktueller Punktestand.
        /// </summary>
        public int Score
        {
            get { return this.score; }
            private set
            {
                if (this.score != value)
                {
                    this.score = value;
                    if (this.ScoreChanged != null)
                        this.ScoreChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Anzahl der aktuellen Kombopunkte.
        /// </summary>
        public int Combo
        {
            get { return this.combo; }
            private set
            {
                if (this.combo == value)
                    return;

                // Only a single increase of 100 or more counts as a consecutive note: note hits
                // add 100 or 200 and swipe hits add 10 or 20, so swipes raise the combo without
                // touching Consecutive, and decreases such as the reset to 0 never count.
                if (value - this.combo >= 100)
                {
                    this.Consecutive++;
                    if (this.MaxConsecutive < this.Consecutive)
                        this.MaxConsecutive = this.Consecutive;
                }

                this.combo = value;
                if (this.ComboChanged != null)
                    this.ComboChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Multiplikator für Kombopunkte.
        /// </summary>
        public int Multiplier
        {
            get { return this.multiplier; }
            private set
            {
                if (this.multiplier != value)
                {
                    this.multiplier = value;
                    if (this.MultiplierChanged != null)
                        this.MultiplierChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Anzahl aufeinander folgender Trefferpartikel.
        /// </summary>
        public int Consecutive
        {
            get { return this.consecutive; }
            private set
            {
                if (this.consecutive != value)
                {
                    this.consecutive = value;
                    if (this.ConsecutiveChanged != null)
                        this.ConsecutiveChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Gesundheit repräsentiert als Wert zwischen 0 und 1.
        /// </summary>
        public float Health
        {
            get { return this.health; }
            private set
            {
                // Values outside 0..1 are clamped first, so further damage at 0 raises no event
                // and cannot push health below 0.
                var clampedValue = MathHelper.Clamp(value, 0, 1);
                if (this.health != clampedValue)
                {
                    // HealthDecreased fires before the new value is stored, so its handlers still
                    // read the old Health; its handler banks the combo, so any loss of health ends
                    // the current combo.
                    if (this.health > clampedValue && this.HealthDecreased != null)
                        this.HealthDecreased(this, EventArgs.Empty);

                    this.health = clampedValue;

                    if (this.HealthChanged != null)
                        this.HealthChanged(this, EventArgs.Empty);
                }
            }
        }

        public float StarScore
        {
            get
            {
                return this.starScore;
            }
            private set
            {
                // Clamping keeps the bar within 0..1 both while filling and when
                // CheckStarScoreActive computes a negative remaining time.
                var clampedValue = MathHelper.Clamp(value, 0, 1);
                if (this.starScore != clampedValue)
                {
                    this.starScore = clampedValue;

                    if (this.StarScoreChanged != null)
                        this.StarScoreChanged(this, EventArgs.Empty);
                }
            }
        }

        public bool StarScoreActive
        {
            get
            {
                return this.starScoreActive;
            }
            private set
            {
                if (this.starScoreActive != value)
                {
                    this.starScoreActive = value;

                    if (this.StarScoreActiveChanged != null)
                        this.StarScoreActiveChanged(this, EventArgs.Empty);
                }
            }
        }

		/// <summary>
		/// Gibt den Fortschritt im laufenden Spiel als Wert zwischen 0 und 1 an.
		/// </summary>
		public float Progress
		{
			get
			{
				if (this.Game.SongDescription != null)
				{
					// Play position divided by song length, e.g. 60 s into a 120 s song gives 0.5;
					// clamped so that positions past the end still report 1.
					var progress = (float)this.Game.PlayPosition.Ticks / (float)((SongBase)this.Game.SongDescription).Duration.Ticks;
					return MathHelper.Clamp(progress, 0, 1);
				}
				return 0;
			}
		}

		/// <summary>
		/// Erhält die Trefferquote als Wert zwischen 0 und 1 an.
		/// </summary>
		public float HitRate
		{
			get
			{
				// Divides note hits by the number of notes in the sheet; swipe hits are not
				// counted, so 30 hits on 40 notes gives 0.75.
				if (this.Game.Sheet != null)
					return MathHelper.Clamp((float)this.HitCount / (float)this.Game.Sheet.Notes.Count, 0, 1);
				return 0;
			}
		}

        public bool StarScoreActivateable
        {
            get
            {
                // Needs at least half a bar, no active phase, and a game that is playing or
                // counting down; in a tutorial a star score section also allows it regardless of
                // the game state.
                return StarScore >= 0.5f && !StarScoreActive && (Game.GameState == GameState.Playing || Game.GameState == GameState.Countdown || (Game.SheetDescription.IsTutorial && Game.TutorialController.CurrentSection is StarScoreSection));
            }
        }

        public DifficultySettings DifficultySettings
        {
            get
            {
                return DifficultySettings.Get(Game.Difficulty);
            }
        }

        public ScoreSystemController(Game game)
            : base(game)
        {
            this.ConsecutiveChanged += this.ScoreSystem_ConsecutiveChanged;

			this.HealthChanged += this.ScoreSystem_HealthChanged;
            this.HealthDecreased += this.ScoreSystemController_HealthDecreased;
            this.Game.GameStateChanged += this.ScoreSystem_GameStateChanged;
        }

        private void ScoreSystem_ConsecutiveChanged(object sender, EventArgs e)
        {
            // The multiplier changes only on multiples of 10: 0 gives 1, 10 gives 2, 20 gives 3,
            // capped at the difficulty's MaxMultiplier, so resetting Consecutive to 0 also drops
            // the multiplier back to 1.
            if (this.Consecutive % 10 == 0)
                this.Multiplier = (byte)MathHelper.Clamp((this.Consecutive / 10) + 1, 1, this.DifficultySettings.MaxMultiplier);
        }

		/// <summary>
		/// Wird ausgelöst, wenn sich die Gesundheit ändert.
		/// </summary>
		/// <param name="sender">Absender.</param>
		/// <param name="e">Ereignisparameter.</param>
		private void ScoreSystem_HealthChanged(object sender, EventArgs e)
		{
			// Health only has consequences in normal play outside tutorials, so a tutorial cannot
			// be lost through health.
			if (Game.GameMode == GameMode.Playing && !Game.SheetDescription.IsTutorial)
			{
				if (Health == 0)
				{
					this.Game.Stop();
				}
				else if (Health < 0.3f)
				{
					// Below 0.3 the low-health feedback is shown, at 0.3 and above it is hidden.
					this.Background.EndZoneScreen.HealthFeedback.Activate();
				}
				else
				{
					this.Background.EndZoneScreen.HealthFeedback.Deactivate();
				}
			}
        }

        private void ScoreSystemController_HealthDecreased(object sender, EventArgs e)
        {
            this.FinishCombo();
        }

        private void ScoreSystem_GameStateChanged(object sender, EventArgs e)
        {
            if (Game.GameMode == GameMode.Playing)
            {
                // Loading and Ended bracket a run: an active star phase is cut off, the health
                // feedback is disabled and the remaining combo is added to Score.
                if (Game.GameState == GameState.Loading || Game.GameState == GameState.Ended)
                {
                    this.StarScoreActive = false;
                    Game.EndZoneScreen.HealthFeedback.Enabled = false;
                    this.FinishCombo();
                }
            }
        }

        /// <summary>
        /// Aktualisiert den Punktestand nachdem ein Partikel getroffen wurde.
        /// </summary>
        /// <param name="particle">Partikel der getroffen wurde.</param>
        public void ParticleHit(Particle particle)
        {
            // The first point of a note that is a control point counts as a note hit; all other
            // points count as swipe hits worth one tenth of the combo points.
            if (particle.Point.ControlPoint && particle.Point == particle.Point.Note.Points[0])
            {
                // Active star score doubles the combo gain and switches to the star-score health
                // increase.
                this.Combo += this.StarScoreActive ? 200 : 100;
                this.Health += this.StarScoreActive ? this.DifficultySettings.NoteHitStarScoreHealthIncrease : this.DifficultySettings.NoteHitHealthIncrease;
                HitCount += 1;
                if (particle.Point.Note.StarScore)
                {
                    // During an active phase a star note extends it instead of filling the bar,
                    // moving the activation time later by 5 % of StarScoreLength (0.5 s for a 10 s
                    // length) but never past the current play position, so the remaining share
                    // cannot exceed 1.
                    if (StarScoreActive)
                        starScoreActivation = TimeSpan.FromSeconds(Math.Min((float)starScoreActivation.TotalSeconds + DifficultySettings.StarScoreLength * 0.05f, (float)Game.PlayPosition.TotalSeconds));
                    else
                        StarScore += 0.05f;
                }
            }
            else
            {
                this.Combo += this.StarScoreActive ? 20 : 10;
                this.Health += this.StarScoreActive ? this.DifficultySettings.SwipeHitStarScoreHealthIncrease : this.DifficultySettings.SwipeHitHealthIncrease;
                if (particle.Point.Note.StarScore)
                {
                    // Swipe points on star notes give 1 % instead of 5 %, both as bar fill and as
                    // extension.
                    if (StarScoreActive)
                        starScoreActivation = TimeSpan.FromSeconds(Math.Min((float)starScoreActivation.TotalSeconds + DifficultySettings.StarScoreLength * 0.01f, (float)Game.PlayPosition.TotalSeconds));
                    else
                        StarScore += 0.01f;
                }
            }
        }

        /// <summary>
        /// Aktualisiert den Gesundheitsstatus nachdem ein Partikel verpasst wurde.
        /// </summary>
        /// <param name="particle">Partikel, der verpasst wurde.</param>
        public void ParticleMissed(Particle particle)
        {
            // Uses the same note and swipe split as ParticleHit; every miss lowers health and so
            // ends the combo through HealthDecreased.
            if (particle.Point.ControlPoint && particle.Point == particle.Point.Note.Points[0])
                this.Health -= this.StarScoreActive ? this.DifficultySettings.NoteMissStarScoreHealthDecrease : this.DifficultySettings.NoteMissHealthDecrease;
            else
                this.Health -= this.StarScoreActive ? this.DifficultySettings.SwipeMissStarScoreHealthDecrease : this.DifficultySettings.SwipeMissHealthDecrease;
        }

        public void CursorMissed()
        {
            // Stray cursor input costs health as well and therefore also ends the combo.
            this.Health -= this.StarScoreActive ? this.DifficultySettings.CursorMissStarScoreHealthDecrease : this.DifficultySettings.CursorMissHealthDecrease;
        }

        /// <summary>
        /// Setzt alle Werte auf 0 bzw. einen anderen Anfangswert zurück.
        /// </summary>
        public void Reset()
        {
            // Combo is cleared first, so a health drop to 0.5 below finds nothing to bank;
            // Multiplier is set explicitly because Consecutive = 0 only resets it through the
            // handler when Consecutive was not already 0.
            this.Combo = 0;
            this.Consecutive = 0;
            this.Score = 0;
            this.Multiplier = 1;
            this.Health = 0.5f;
            this.StarScoreActive = false;
            this.StarScore = 0;
            this.HitCount = 0;
            this.MaxConsecutive = 0;
        }

        public void ActivateStarScore()
        {
            if (StarScoreActivateable)
            {
                StarScoreActive = true;
                // Back-dates the activation so the remaining share equals the current bar: a 10 s
                // length and bar 0.6 at 30 s give an activation at 26 s, and CheckStarScoreActive
                // then yields (10 - 30 + 26) / 10 = 0.6.
                starScoreActivation = Game.PlayPosition - TimeSpan.FromSeconds((1 - StarScore) * DifficultySettings.StarScoreLength);
            }
        }

        private void FinishCombo()
        {
            if (Combo != 0)
            {
                // The multiplier is read before Consecutive is reset, since that reset drops it to
                // 1; e.g. combo 500 at multiplier 3 adds 1500 points.
                int addScore = Combo * Multiplier;
                this.Score += addScore;
                this.Combo = 0;
                this.Consecutive = 0;

                // Listeners receive only the points just added, not the new total.
                if (ComboFinished != null)
                    ComboFinished(this, new ComboFinishedEventArgs(addScore));

                // The miss feedback plays only during active play, not when the combo is banked at
                // loading or at the end.
                if (Game.GameState == GameState.Playing)
                    this.Background.EndZoneScreen.MissFeedback.Play();
            }
        }

        public void CheckStarScoreActive()
        {
            if (StarScoreActive)
            {
                // Remaining share of the active phase: with a 10 s length and activation at 26 s,
                // position 31 s gives 0.5 and 36 s gives 0; later times go negative and are
                // clamped to 0, which ends the phase.
                StarScore = (DifficultySettings.StarScoreLength - (float)Game.PlayPosition.TotalSeconds + (float)starScoreActivation.TotalSeconds) / DifficultySettings.StarScoreLength;
                if (StarScore == 0)
                    StarScoreActive = false;
            }
        }
    }

    /// <summary>
    /// Carries the points a finished combo added to Score.
    /// </summary>
    public class ComboFinishedEventArgs : EventArgs
    {
        public int Score { get; private set; }

        public ComboFinishedEventArgs(int score)
        {
            Score = score;
        }
    }
}
