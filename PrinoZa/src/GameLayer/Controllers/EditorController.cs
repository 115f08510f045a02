/*
 * Drives the sheet editor's commands. Most On...Selected handlers first check their matching
 * Selectable flag, then record, test, pause, undo or redo through the sheet log, seek the media
 * player, or mark and edit a time selection at the current play position. Selection changes and
 * media player swaps are relayed as the controller's own change notification, so the Selectable
 * flags get re-read. Record and Play both resume the game and differ only in the Test flag, which
 * announces its changes through TestChanged.
 */
using PrinoZa.Entities;
using PrinoZa.GameLayer.Screens.Editor;
using PrinoZa.MenuLayer.Controllers;
using PrinoZa.MenuLayer.Screens;
using System;

namespace PrinoZa.GameLayer.Controllers
{
	public class EditorController : InterfaceController<Game>
	{
		/// <summary>
		/// Fixed jump used by rewind and forward: 1.5 s per press.
		/// </summary>
		public static readonly TimeSpan SeekTime = TimeSpan.FromSeconds(1.5);

		public Selection Selection { get; private set; }

		private bool test;
		public bool Test
		{
			get
			{
				return this.test;
			}
			set
			{
				// TestChanged fires only on an actual change.
				if (this.test == value)
				{
					return;
				}
				this.test = value;
				if (this.TestChanged != null)
				{
					this.TestChanged(this, EventArgs.Empty);
				}
			}
		}
		public event EventHandler TestChanged;

		public bool CanSeek
		{
			get
			{
				// Checks for a player first, so a true CanSeek also guarantees there is a player
				// to seek on.
				return this.Game.MediaPlayer != null && this.Game.MediaPlayer.CanSeek;
			}
		}

		public bool RecordSelectable
		{
			get
			{
				return true;
			}
		}

		public bool EditSelectable
		{
			get
			{
				return true;
			}
		}

		public bool PlaySelectable
		{
			get
			{
				return true;
			}
		}

		public bool UndoSelectable
		{
			get
			{
				return this.Game.Sheet != null && this.Game.Sheet.Log.UndoAvailabe;
			}
		}

		public bool RedoSelectable
		{
			get
			{
				return this.Game.Sheet != null && this.Game.Sheet.Log.RedoAvailabe;
			}
		}

		public bool RewindSelectable
		{
			get
			{
				return this.Game.MediaPlayer != null;
			}
		}

		public bool ForwardSelectable
		{
			get
			{
				return this.Game.MediaPlayer != null;
			}
		}

		public bool RestartSelectable
		{
			get
			{
				return this.Game.MediaPlayer != null;
			}
		}

		public bool SelectionStartSelectable
		{
			get
			{
				return true;
			}
		}

		public bool SelectionEndSelectable
		{
			get
			{
				return true;
			}
		}

		public bool SelectionClearSelectable
		{
			get
			{
				return this.Selection.Clearable;
			}
		}

		public bool SelectionCloneSelectable
		{
			get
			{
				return this.Selection.Cloneable;
			}
		}

		public bool SelectionMoveSelectable
		{
			get
			{
				return this.Selection.Moveable;
			}
		}

		public bool SelectionDeleteSelectable
		{
			get
			{
				return this.Selection.Deletable;
			}
		}

		public EditorController(Game game) : base(game)
		{
			this.Selection = new Selection(this);
			// Relaying these keeps bound Selectable flags current when the selection or the media
			// player changes.
			this.Selection.PropertyChanged += (sender, args) =>
			{
				this.OnPropertyChanged();
			};
			this.Game.MediaPlayerChanged += (sender, args) =>
			{
				this.OnPropertyChanged();
			};
		}

		public void OnRecordSelected()
		{
			if (!this.RecordSelectable)
			{
				return;
			}

			// Record resumes with Test off, while Play below resumes with Test on; Edit pauses
			// without touching Test.
			this.Test = false;
			this.Game.Resume();
		}

		public void OnEditSelected()
		{
			if (!this.EditSelectable)
			{
				return;
			}

			this.Game.Pause();
		}

		public void OnPlaySelected()
		{
			if (!this.PlaySelectable)
			{
				return;
			}

			this.Test = true;
			this.Game.Resume();
		}

		public void OnUndoSelected()
		{
			if (!this.UndoSelectable)
			{
				return;
			}

			this.Game.Sheet.Log.Undo();
		}

		public void OnRedoSelected()
		{
			if (!this.RedoSelectable)
			{
				return;
			}

			this.Game.Sheet.Log.Redo();
		}

		public void OnSeek(TimeSpan delta)
		{
			// Free seeking is allowed only in editing mode while not playing. For example, a delta
			// of -2 s moves a paused editor two seconds back, and any other state leaves the
			// position unchanged.
			if (this.Game.MediaPlayer != null && this.CanSeek && this.Game.GameMode == GameScreen.GameMode.Editing && this.Game.GameState != GameScreen.GameState.Playing)
			{
				this.Game.MediaPlayer.PlayPosition += delta;
			}
		}

		public void OnRewindSelected()
		{
			if (!this.RewindSelectable)
			{
				return;
			}

			if (this.CanSeek)
			{
				// For example, from 10 s this moves to 8.5 s.
				this.Game.MediaPlayer.PlayPosition -= SeekTime;
			}
			else
			{
				this.ShowNoSeekMessageBox();
			}
		}

		public void OnForwardSelected()
		{
			if (!this.ForwardSelectable)
			{
				return;
			}

			if (this.CanSeek)
			{
				this.Game.MediaPlayer.PlayPosition += SeekTime;
			}
			else
			{
				this.ShowNoSeekMessageBox();
			}
		}

		private void ShowNoSeekMessageBox()
		{
		}

		public void OnRestartSelected()
		{
			if (!this.RestartSelectable)
			{
				return;
			}

			// RestartSelectable is true only while a media player exists, so one is present
			// here.
			this.Game.MediaPlayer.Restart();
		}

		public void OnSelectionStartSelected()
		{
			if (!this.SelectionStartSelectable)
			{
				return;
			}

			// Marks take the game's PlayPosition, not the media player's.
			this.Selection.Start = this.Game.PlayPosition;
		}

		public void OnSelectionStartTimeSelected()
		{
			// Jumps only when a start mark exists and a media player is there and can seek.
			if (this.CanSeek && this.Selection.Start.HasValue)
			{
				this.Game.MediaPlayer.PlayPosition = this.Selection.Start.Value;
			}
		}

		public void OnSelectionEndSelected()
		{
			if (!this.SelectionEndSelectable)
			{
				return;
			}

			this.Selection.End = this.Game.PlayPosition;
		}

		public void OnSelectionEndTimeSelected()
		{
			// Same conditions as the start jump: an end mark must exist and the player must be
			// able to seek.
			if (this.CanSeek && this.Selection.End.HasValue)
			{
				this.Game.MediaPlayer.PlayPosition = this.Selection.End.Value;
			}
		}

		public void OnSelectionClearSelected()
		{
			if (!this.SelectionClearSelectable)
			{
				return;
			}

			this.Selection.Clear();
		}

		public void OnSelectionCloneSelected()
		{
			if (!this.SelectionCloneSelectable)
			{
				return;
			}

			// The copy is placed at the current play position; Move below uses the same target.
			this.Selection.Clone(this.Game.PlayPosition);
		}

		public void OnSelectionMoveSelected()
		{
			if (!this.SelectionMoveSelectable)
			{
				return;
			}

			this.Selection.Move(this.Game.PlayPosition);
		}

		public void OnSelectionDeleteSelected()
		{
			if (!this.SelectionDeleteSelectable)
			{
				return;
			}

			this.Selection.Delete();
		}

		public void AddNote(NoteType noteType)
		{
			// Notes are timed by the emitter screen's current time rather than the play position.
			Note note = new Note(this.Game.Sheet, noteType, false, this.Game.EmitterScreen.CurrentTime, 0.0f); 

			this.Game.Sheet.Notes.Add(note);
		}

		public void Reset()
		{
			// The note manager is always reset, but the selection is cleared only when no media
			// player is present.
			this.Game.EditorOverlay.NoteManager.Reset();

			if(this.Game.MediaPlayer == null)
			{
				this.Selection.Clear();
			}
		}
	}
}
