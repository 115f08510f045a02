/*
 * Tracks the game screen's live cursors and builds them from three pools: a touch or recorder
 * cursor for each touch on the manager, and auto cursors for notes in auto-play. Each pooled
 * cursor reports Finished back here, which removes it from the child controls and from the list
 * behind Cursors. A game state change disposes every cursor, but removal waits for each cursor's
 * own Finished event.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Microsoft.Xna.Framework;
using PrinoZa.Entities;
using PrinoZa.GameLayer;
using DalviLia.Framework.Forms;

namespace PrinoZa.GameScreen
{
	/// <summary>
	/// Owns pooled cursors; accepts touches anywhere and spawns auto cursors in auto-play.
	/// </summary>
	public class CursorManager : UIElement
	{
		private List<Cursor> cursors;

		private Pool<AutoCursor> autoCursorPool;

		private Pool<TouchCursor> touchCursorPool;

		private Pool<RecorderCursor> recorderCursorPool;

		public global::PrinoZa.GameLayer.Game GameScreen
		{
			get;
			private set;
		}

		public ReadOnlyCollection<Cursor> Cursors
		{
			get;
			private set;
		}

		public CursorManager(global::PrinoZa.GameLayer.Game gameScreen)
		{
			GameScreen = gameScreen;
			GameScreen.GameStateChanged += GameScreen_GameStateChanged;
			autoCursorPool = new Pool<AutoCursor>(CreateAutoCursor);
			touchCursorPool = new Pool<TouchCursor>(CreateTouchCursor);
			recorderCursorPool = new Pool<RecorderCursor>(CreateRecorderCursor);
			cursors = new List<Cursor>();
			Cursors = new ReadOnlyCollection<Cursor>(cursors);
			base.Selected += CursorManager_Selected;
		}

		/// <summary>
		/// Always true, so a touch anywhere on screen selects the manager and can spawn a cursor.
		/// </summary>
		public override bool InBounds(Vector2 vector)
		{
			return true;
		}

		private TouchCursor CreateTouchCursor()
		{
			TouchCursor touchCursor = new TouchCursor(this);
			// Hooking Finished in the factory covers every cursor the pool creates, so each one
			// removes itself once its animations stop.
			touchCursor.Finished += Cursor_Finished;
			return touchCursor;
		}

		private AutoCursor CreateAutoCursor()
		{
			AutoCursor autoCursor = new AutoCursor(this);
			autoCursor.Finished += Cursor_Finished;
			return autoCursor;
		}

		private RecorderCursor CreateRecorderCursor()
		{
			RecorderCursor recorderCursor = new RecorderCursor(this);
			recorderCursor.Finished += Cursor_Finished;
			return recorderCursor;
		}

		private void DisposeCursor(Cursor cursor)
		{
			AutoCursor autoCursor = cursor as AutoCursor;
			if (autoCursor != null)
			{
				// A null Note calls Stop, marking the cursor stopped so its fingerprint fades and
				// later hits are ignored.
				autoCursor.Note = null;
			}
			// Dropping selections keeps a returning touch from driving a cursor that is being
			// removed.
			for (int i = 0; i < cursor.Selections.Count; i++)
			{
				base.ScreenManager.Deselect(cursor.Selections[i]);
			}
		}

		private void Cursor_Finished(object sender, EventArgs e)
		{
			Cursor cursor = sender as Cursor;
			DisposeCursor(cursor);
			base.Controls.Remove(cursor);
			cursors.Remove(cursor);
		}

		private void GameScreen_GameStateChanged(object sender, EventArgs e)
		{
			base.Selectable = (GameScreen.GameState == GameState.Playing);
			// DisposeCursor removes nothing, so looping over the live list is fine; removal
			// follows from each cursor's Finished, which Cursor posts through the dispatcher.
			for (int i = 0; i < Cursors.Count; i++)
			{
				DisposeCursor(Cursors[i]);
			}
		}

		private void SetTouchCursor(bool playing)
		{
			// Outside play and editor tests, touches record instead of score.
			Cursor cursor = (!playing) ? ((Cursor)recorderCursorPool.Get()) : ((Cursor)touchCursorPool.Get());
			cursors.Add(cursor);
			base.Controls.Add(cursor);
			// Hands the manager's first selection to the new cursor, so the touch that landed here
			// now drives it.
			base.ScreenManager.Select(base.Selections[0], cursor, null);
		}

		public void SetAutoCursor(Note note)
		{
			for (int i = 0; i < Cursors.Count; i++)
			{
				// At most one auto cursor per note, since auto play calls this every frame.
				if (Cursors[i] is AutoCursor && (Cursors[i] as AutoCursor).Note == note)
				{
					return;
				}
			}
			AutoCursor autoCursor = autoCursorPool.Get();
			cursors.Add(autoCursor);
			base.Controls.Add(autoCursor);
			// Set after the cursor is listed and added as a child, since the Note setter calls
			// Start, which plays the cursor animation.
			autoCursor.Note = note;
		}

		private void CursorManager_Selected(object sender, SelectionEventArgs e)
		{
			// Touches in auto-play create no cursor.
			if (!GameScreen.TutorialController.AutoPlay)
			{
				SetTouchCursor(GameScreen.GameMode == GameMode.Playing || GameScreen.EditorController.Test);
			}
		}

		private void AutoPlaySelect(Particle particle)
		{
			if (particle.State == ParticleState.None)
			{
				TimeSpan currentTime = GameScreen.EmitterScreen.CurrentTime;
				// Same 100 ms window as AutoCursor, so a cursor is not created only to be released
				// at once.
				TimeSpan timeSpan = currentTime - TimeSpan.FromMilliseconds(100.0);
				Note note = particle.Point.Note;
				if (note.Points[0].PlayPosition < currentTime && note.Points[note.Points.Count - 1].PlayPosition > timeSpan)
				{
					SetAutoCursor(note);
				}
			}
		}

		public override void Update(GameTime gameTime)
		{
			base.Update(gameTime);
			// Runs every frame; a note seen on several particles still gets one cursor because
			// SetAutoCursor skips notes that already have one.
			if (GameScreen.TutorialController.AutoPlay && GameScreen.GameState == GameState.Playing)
			{
				foreach (Control controlPoint in GameScreen.EmitterScreen.ParticleSeeker.ControlPoints)
				{
					AutoPlaySelect(controlPoint as Particle);
				}
				foreach (Control point in GameScreen.EmitterScreen.ParticleSeeker.Points)
				{
					AutoPlaySelect(point as Particle);
				}
			}
		}
	}
}
