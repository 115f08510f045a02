/*
 * Builds the editor's touch overlay, which is a set of icon buttons and three right-aligned text
 * readouts that forward taps to the EditorController and mirror its state. The constructor creates
 * every control, puts the buttons inside a NoteManager container and subscribes to events from the
 * controller, the game and the overlay. Initialize and OnResolutionChanged then lay the controls
 * out as fractions of the screen size, and LoadContent attaches their icons and fonts. Two
 * handlers keep button availability and selection text in step with the controller. Update
 * rewrites the play-position readout and the undo/redo availability on every frame.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using PrinoZa.GameLayer.Controllers;
using PrinoZa.GameLayer.Screens.Editor;
using PrinoZa.GameScreen;
using System;
using System.Linq;
using DalviLia.Framework.Forms;
using DalviLia.Framework.Graphics;
using DalviLia.Framework.Input.Touch;

namespace PrinoZa.GameLayer.Screens
{
    public class EditorOverlay : ControllerOverlay<EditorController>
    {
        /// <summary>
        /// Container for all the selector buttons, added to this overlay's Controls. Its position,
        /// set in Initialize, sits 2% of the content height below the top.
        /// </summary>
        public NoteManager NoteManager { get; private set; }

        /// <summary>
        /// Mode buttons for record, edit and play; ModeHandler keeps exactly one of them active at
        /// any time.
        /// </summary>
        SelectorButton recordButton;
        SelectorButton editButton;
        SelectorButton playButton;

        /// <summary>
        /// Undo and redo buttons, which Update enables from the sheet's edit log.
        /// </summary>
        SelectorButton undoButton;
        SelectorButton redoButton;

        /// <summary>
        /// Playback navigation buttons that forward straight to the controller.
        /// </summary>
        SelectorButton rewindButton;
        SelectorButton forwardButton;
        SelectorButton restartButton;

        /// <summary>
        /// Selection buttons: start, end and clear form the top row, while clone, move and delete
        /// form a second row whose visibility follows the controller.
        /// </summary>
        SelectorButton selectionStartButton;
        SelectorButton selectionEndButton;
        SelectorButton selectionClearButton;
        SelectorButton selectionCloneButton;
        SelectorButton selectionMoveButton;
        SelectorButton selectionDeleteButton;

        /// <summary>
        /// Bottom-right readouts for the current play position and for the selection bounds. The
        /// two selection boxes are tappable TextBoxes.
        /// </summary>
        StringBox timeBox;
        TextBox selectionStartBox;
        TextBox selectionEndBox;

        public EditorOverlay(EditorController controller, Layer layer)
            : base(controller, layer)
        {
            // Turns a vertical drag on the particle seeker into a seek offset of 2 * Delta.Y /
            // Selections.Count milliseconds. For example, a 30-unit drag with 3 selections seeks
            // 20 ms, and dragging the other way gives a negative offset.
            controller.Game.EmitterScreen.ParticleSeeker.FreeDrag += delegate(object sender, GestureEventArgs e)
            {
                controller.OnSeek(TimeSpan.FromMilliseconds(
                   2 * e.Gesture.Delta.Y / controller.Game.EmitterScreen.ParticleSeeker.Selections.Count));
            };

            NoteManager = new NoteManager(this);
            Controls.Add(NoteManager);

            recordButton = new SelectorButton(this);
            recordButton.Label = "Record";
            recordButton.TintColor = ColorCollection.GetBackgroundColor(2);
            recordButton.Tap += delegate { controller.OnRecordSelected(); };
            NoteManager.Controls.Add(recordButton);

            editButton = new SelectorButton(this);
            editButton.Label = "Edit";
            editButton.TintColor = ColorCollection.GetBackgroundColor(4);
            editButton.Nudge = new Vector2(1, 0);
            editButton.Tap += delegate { controller.OnEditSelected(); };
            NoteManager.Controls.Add(editButton);

            playButton = new SelectorButton(this);
            playButton.Label = "Play";
            playButton.TintColor = ColorCollection.GetBackgroundColor(5);
            playButton.Nudge = new Vector2(2, 0);
            playButton.Tap += delegate { controller.OnPlaySelected(); };
            NoteManager.Controls.Add(playButton);

            undoButton = new SelectorButton(this);
            undoButton.Label = "Undo";
            undoButton.TintColor = ColorCollection.GetBackgroundColor(0);
            undoButton.Nudge = new Vector2(0, 3);
            // The screen selection is cleared before the controller applies the undo, so no
            // control stays selected across the change. Redo does the same.
            undoButton.Tap += delegate { ScreenManager.Deselect(); controller.OnUndoSelected(); };
            NoteManager.Controls.Add(undoButton);

            redoButton = new SelectorButton(this);
            redoButton.Label = "Redo";
            redoButton.TintColor = ColorCollection.GetBackgroundColor(1);
            redoButton.Nudge = new Vector2(0, 3);
            redoButton.Tap += delegate { ScreenManager.Deselect(); controller.OnRedoSelected(); };
            NoteManager.Controls.Add(redoButton);

            rewindButton = new SelectorButton(this);
            rewindButton.Label = "Rewind";
            rewindButton.TintColor = ColorCollection.GetBackgroundColor(10);
            rewindButton.Nudge = new Vector2(-2, 0);
            rewindButton.Tap += delegate { controller.OnRewindSelected(); };
            NoteManager.Controls.Add(rewindButton);

            forwardButton = new SelectorButton(this);
            forwardButton.Label = "Forward";
            forwardButton.TintColor = ColorCollection.GetBackgroundColor(6);
            forwardButton.Nudge = new Vector2(2, 0);
            forwardButton.Tap += delegate { controller.OnForwardSelected(); };
            NoteManager.Controls.Add(forwardButton);

            restartButton = new SelectorButton(this);
            restartButton.Label = "Restart";
            restartButton.TintColor = ColorCollection.GetBackgroundColor(9);
            restartButton.Tap += delegate { controller.OnRestartSelected(); };
            NoteManager.Controls.Add(restartButton);

            selectionStartButton = new SelectorButton(this);
            selectionStartButton.Label = "Start";
            selectionStartButton.TintColor = ColorCollection.GetBackgroundColor(10);
            selectionStartButton.Nudge = new Vector2(4, 0);
            selectionStartButton.Tap += delegate { controller.OnSelectionStartSelected(); };
            NoteManager.Controls.Add(selectionStartButton);

            selectionEndButton = new SelectorButton(this);
            selectionEndButton.Label = "End";
            selectionEndButton.TintColor = ColorCollection.GetBackgroundColor(6);
            selectionEndButton.Nudge = new Vector2(-4, 0);
            selectionEndButton.Tap += delegate { controller.OnSelectionEndSelected(); };
            NoteManager.Controls.Add(selectionEndButton);

            selectionClearButton = new SelectorButton(this);
            selectionClearButton.Label = "Clear";
            selectionClearButton.TintColor = ColorCollection.GetBackgroundColor(8);
            selectionClearButton.Tap += delegate { controller.OnSelectionClearSelected(); };
            NoteManager.Controls.Add(selectionClearButton);

            selectionCloneButton = new SelectorButton(this);
            selectionCloneButton.Label = "Clone";
            selectionCloneButton.TintColor = ColorCollection.GetBackgroundColor(5);
            selectionCloneButton.Tap += delegate { controller.OnSelectionCloneSelected(); };
            NoteManager.Controls.Add(selectionCloneButton);

            selectionMoveButton = new SelectorButton(this);
            selectionMoveButton.Label = "Move";
            selectionMoveButton.TintColor = ColorCollection.GetBackgroundColor(3);
            selectionMoveButton.Nudge = new Vector2(-2, 0);
            selectionMoveButton.Tap += delegate { controller.OnSelectionMoveSelected(); };
            NoteManager.Controls.Add(selectionMoveButton);

            selectionDeleteButton = new SelectorButton(this);
            selectionDeleteButton.Label = "Delete";
            selectionDeleteButton.TintColor = ColorCollection.GetBackgroundColor(2);
            selectionDeleteButton.Tap += delegate { controller.OnSelectionDeleteSelected(); };
            NoteManager.Controls.Add(selectionDeleteButton);

            // The three readouts are aligned right and bottom, so the positions set in
            // OnResolutionChanged mark their lower-right corners.
            timeBox = new StringBox(ScreenManager);
            timeBox.HorizontalAlignment = HorizontalAlignment.Right;
            timeBox.VerticalAlignment = VerticalAlignment.Bottom;
            Controls.Add(timeBox);

            selectionStartBox = new TextBox(ScreenManager);
            selectionStartBox.HorizontalAlignment = HorizontalAlignment.Right;
            selectionStartBox.VerticalAlignment = VerticalAlignment.Bottom;
            selectionStartBox.Scale = 0.8f;
            selectionStartBox.Selectable = true;
            selectionStartBox.Tap += delegate { controller.OnSelectionStartTimeSelected(); };
            Controls.Add(selectionStartBox);

            selectionEndBox = new TextBox(ScreenManager);
            selectionEndBox.HorizontalAlignment = HorizontalAlignment.Right;
            selectionEndBox.VerticalAlignment = VerticalAlignment.Bottom;
            selectionEndBox.Selectable = true;
            selectionEndBox.Tap += delegate { controller.OnSelectionEndTimeSelected(); };
            selectionEndBox.Scale = 0.8f;
            Controls.Add(selectionEndBox);

            // ModeHandler listens to the test flag, the game state and the overlay's own
            // InitializedChanged. The last one makes the buttons get their correct state once at
            // initialization, before any change event fires.
            controller.TestChanged += ModeHandler;
            controller.Game.GameStateChanged += ModeHandler;
            InitializedChanged += ModeHandler;

            // Selection state is also refreshed on InitializedChanged, so the boxes show their
            // placeholder text from the start.
            controller.PropertyChanged += EditorController_PropertyChanged;
            InitializedChanged += EditorController_PropertyChanged;
        }

        /// <summary>
        /// Decides which mode button is active. When not playing, only Edit is active. When
        /// playing, Record is active if Test is false and Play if it is true. The conditions are
        /// mutually exclusive, so exactly one is active. Whenever the game is in Editing mode, the
        /// screen selection is cleared and the particle seeker is reset on each call, not only on
        /// the first switch.
        /// </summary>
        private void ModeHandler(object sender, EventArgs e)
        {
            recordButton.Active = Controller.Game.GameState == GameState.Playing
                && !Controller.Test;
            editButton.Active = Controller.Game.GameState != GameState.Playing;
            playButton.Active = Controller.Game.GameState == GameState.Playing
                && Controller.Test;

            if (Controller.Game.GameMode == GameMode.Editing)
            {
                ScreenManager.Deselect();
                Controller.Game.EmitterScreen.ParticleSeeker.ResetAll();
            }
        }

        /// <summary>
        /// Refreshes the selection controls from the controller. Start is available until a start
        /// is set, and End only after a start exists and before an end is set. Once both are set,
        /// neither is available until the selection changes again.
        /// </summary>
        private void EditorController_PropertyChanged(object sender, EventArgs e)
        {
            selectionStartButton.Active = !Controller.Selection.Start.HasValue;
            selectionEndButton.Active = !Controller.Selection.End.HasValue && Controller.Selection.Start.HasValue;

            // Clone, Move and Delete are hidden rather than deactivated when the controller
            // reports that they can't be used.
            selectionCloneButton.Visible = Controller.SelectionCloneSelectable;
            selectionMoveButton.Visible = Controller.SelectionMoveSelectable;
            selectionDeleteButton.Visible = Controller.SelectionDeleteSelectable;

            // The mm\:ss\.fff format shows only the minutes component, so 83.5 s becomes
            // "01:23.500" and any hours are left out.
            selectionStartBox.Text = Controller.Selection.Start.HasValue ?
                Controller.Selection.Start.Value.ToString(@"mm\:ss\.fff") : "No start set";
            selectionEndBox.Text = Controller.Selection.End.HasValue ?
                Controller.Selection.End.Value.ToString(@"mm\:ss\.fff") : "No end set";
        }

        /// <summary>
        /// Positions are fractions of ContentResolution, so the layout scales with the content
        /// size. The top row runs: selection start, end and clear at 0.15/0.23/0.31 of the width;
        /// play, edit and record at 0.42/0.50/0.58; rewind, forward and restart at 0.69/0.77/0.85.
        /// Second-row buttons sit 15% of the content height lower.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();

            NoteManager.Position = new Vector2(0, ScreenManager.ContentResolution.Height * 0.02f);

            // Record is the rightmost mode button and Play the leftmost; a width of 1280 puts
            // Record at x = 742.4 and Play at 537.6.
            recordButton.Position = new Vector2(ScreenManager.ContentResolution.Width * 0.58f, 0);
            editButton.Position = new Vector2(ScreenManager.ContentResolution.Width * 0.50f, 0);
            playButton.Position = new Vector2(ScreenManager.ContentResolution.Width * 0.42f, 0);

            rewindButton.Position = new Vector2(ScreenManager.ContentResolution.Width * 0.69f, 0);
            forwardButton.Position = new Vector2(ScreenManager.ContentResolution.Width * 0.77f, 0);
            restartButton.Position = new Vector2(ScreenManager.ContentResolution.Width * 0.85f, 0);

            undoButton.Position = new Vector2(ScreenManager.ContentResolution.Width * 0.69f,
                ScreenManager.ContentResolution.Height * 0.15f);
            redoButton.Position = new Vector2(ScreenManager.ContentResolution.Width * 0.77f,
                ScreenManager.ContentResolution.Height * 0.15f);

            selectionStartButton.Position = new Vector2(ScreenManager.ContentResolution.Width * 0.15f, 0);
            selectionEndButton.Position = new Vector2(ScreenManager.ContentResolution.Width * 0.23f, 0);
            selectionClearButton.Position = new Vector2(ScreenManager.ContentResolution.Width * 0.31f, 0);

            selectionCloneButton.Position = new Vector2(ScreenManager.ContentResolution.Width * 0.15f,
                ScreenManager.ContentResolution.Height * 0.15f);
            selectionMoveButton.Position = new Vector2(ScreenManager.ContentResolution.Width * 0.23f,
                ScreenManager.ContentResolution.Height * 0.15f);
            selectionDeleteButton.Position = new Vector2(ScreenManager.ContentResolution.Width * 0.31f,
                ScreenManager.ContentResolution.Height * 0.15f);
        }

        /// <summary>
        /// The readouts are anchored to the full Resolution height, while their offsets scale with
        /// the content height. From the bottom they stack as time (2%), end (8%) and start (13%).
        /// With both heights at 720, that puts them at y = 705.6, 662.4 and 626.4.
        /// </summary>
        protected override void OnResolutionChanged()
        {
            base.OnResolutionChanged();

            timeBox.Position = new Vector2(ScreenManager.ContentResolution.Width * 0.98f,
                ScreenManager.Resolution.Height - ScreenManager.ContentResolution.Height * 0.02f);
            selectionStartBox.Position = new Vector2(ScreenManager.ContentResolution.Width * 0.98f,
                ScreenManager.Resolution.Height - ScreenManager.ContentResolution.Height * 0.13f);
            selectionEndBox.Position = new Vector2(ScreenManager.ContentResolution.Width * 0.98f,
                ScreenManager.Resolution.Height - ScreenManager.ContentResolution.Height * 0.08f);
        }

        /// <summary>
        /// Each button gets its icon from a texture whose name matches its label, and the three
        /// readouts share the same medium font.
        /// </summary>
        protected override void LoadContent()
        {
            base.LoadContent();

            recordButton.Icon = new Sprite(Game.Content.Load<Texture2D>("GameScreen/Editor/Record"));
            editButton.Icon = new Sprite(Game.Content.Load<Texture2D>("GameScreen/Editor/Edit"));
            playButton.Icon = new Sprite(Game.Content.Load<Texture2D>("GameScreen/Editor/Play"));

            undoButton.Icon = new Sprite(Game.Content.Load<Texture2D>("GameScreen/Editor/Undo"));
            redoButton.Icon = new Sprite(Game.Content.Load<Texture2D>("GameScreen/Editor/Redo"));

            rewindButton.Icon = new Sprite(Game.Content.Load<Texture2D>("GameScreen/Editor/Rewind"));
            forwardButton.Icon = new Sprite(Game.Content.Load<Texture2D>("GameScreen/Editor/Forward"));
            restartButton.Icon = new Sprite(Game.Content.Load<Texture2D>("GameScreen/Editor/Restart"));

            selectionStartButton.Icon = new Sprite(Game.Content.Load<Texture2D>("GameScreen/Editor/Start"));
            selectionEndButton.Icon = new Sprite(Game.Content.Load<Texture2D>("GameScreen/Editor/End"));
            selectionClearButton.Icon = new Sprite(Game.Content.Load<Texture2D>("GameScreen/Editor/Clear"));

            selectionCloneButton.Icon = new Sprite(Game.Content.Load<Texture2D>("GameScreen/Editor/Clone"));
            selectionMoveButton.Icon = new Sprite(Game.Content.Load<Texture2D>("GameScreen/Editor/Move"));
            selectionDeleteButton.Icon = new Sprite(Game.Content.Load<Texture2D>("GameScreen/Editor/Delete"));

            timeBox.Font = Game.Content.Load<SpriteFont>("Fonts/Medium");
            selectionStartBox.Font = Game.Content.Load<SpriteFont>("Fonts/Medium");
            selectionEndBox.Font = Game.Content.Load<SpriteFont>("Fonts/Medium");
        }

        /// <summary>
        /// Runs every frame after the base update.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            // The time readout's buffer is cleared and filled in place from the Minutes, Seconds
            // and Milliseconds components of PlayPosition. Like the selection boxes, it shows no
            // hours.
            timeBox.String.Clear();
            timeBox.String.Concat((long)Controller.Game.PlayPosition.Minutes, 2);
            timeBox.String.Concat(':');
            timeBox.String.Concat((long)Controller.Game.PlayPosition.Seconds, 2);
            timeBox.String.Concat('.');
            timeBox.String.Concat((long)Controller.Game.PlayPosition.Milliseconds, 3);

            // The Sheet null check comes first, so the log is read only when a sheet is loaded.
            // Without a sheet, both undo and redo stay inactive.
            undoButton.Active = Controller.Game.Sheet != null &&
                Controller.Game.Sheet.Log.UndoAvailabe;
            redoButton.Active = Controller.Game.Sheet != null &&
                Controller.Game.Sheet.Log.RedoAvailabe;
        }
    }
}
