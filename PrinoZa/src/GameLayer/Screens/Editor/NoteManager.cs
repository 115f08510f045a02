#region

using System.Threading;
using Microsoft.Xna.Framework;
using PrinoZa.Entities;
using DalviLia.Framework.Forms;
using Point = PrinoZa.Entities.Point;

#endregion

namespace PrinoZa.GameLayer.Screens.Editor
{
    /// <summary>
    /// Holds the two add buttons and the two trash bins; the bins replace the buttons at the same x
    /// positions while any item is dragged.
    /// </summary>
    public class NoteManager : Control
    {
        #region Properties

        public EditorOverlay EditorOverlay { get; private set; }

        #endregion

        #region Fields

        public ParticleAdder addDrumButton;
        public ParticleAdder addNoteButton;
        public ParticleRemover trashLeft;
        public ParticleRemover trashRight;

        /// <summary>
        /// Counts nested ShowTrash calls; the bins stay visible until every ShowTrash has a
        /// matching HideTrash.
        /// </summary>
        private int trashCount;

        #endregion

        #region Constructors

        public NoteManager(EditorOverlay editor)
            : base(editor.ScreenManager)
        {
            EditorOverlay = editor;

            //Add drum button
            addDrumButton = new ParticleAdder(EditorOverlay, NoteType.Drum) { TintColor = new Color(0, 156, 255) };
            Controls.Add(addDrumButton);

            //Add note button
            addNoteButton = new ParticleAdder(EditorOverlay, NoteType.Guitar) { TintColor = new Color(228, 0, 255) };
            Controls.Add(addNoteButton);

            //Left trash can
            trashLeft = new ParticleRemover {Visible = false};
            Controls.Add(trashLeft);

            //Right trash can
            trashRight = new ParticleRemover {Visible = false};
            Controls.Add(trashRight);
        }

        #endregion

        #region Methods

        public override void Initialize()
        {
            base.Initialize();

            //Set positions
            addDrumButton.Position = new Vector2(ScreenManager.Resolution.Width * 0.06f, 0);
            addNoteButton.Position = new Vector2(ScreenManager.Resolution.Width * .94f, 0);
            trashLeft.Position = new Vector2(ScreenManager.Resolution.Width * .06f, 0);
            trashRight.Position = new Vector2(ScreenManager.Resolution.Width * .94f, 0);
        }

        /// <summary>
        /// Shows the trash.
        /// </summary>
        public void ShowTrash()
        {
            // Interlocked keeps the count correct if show and hide calls overlap.
            Interlocked.Increment(ref trashCount);
            UpdateTrash();
        }

        /// <summary>
        /// Hides the trash.
        /// </summary>
        public void HideTrash()
        {
            Interlocked.Decrement(ref trashCount);
            UpdateTrash();
        }

        /// <summary>
        /// Clears the trashCount and hides the trash.
        /// </summary>
        public void Reset()
        {
            //Clear trashCount
            trashCount = 0;
            UpdateTrash();
        }

        /// <summary>
        /// Updates the trash.
        /// </summary>
        private void UpdateTrash()
        {
            // Buttons and bins are always in opposite states, driven only by whether the count is
            // zero.
            addDrumButton.Visible = trashCount == 0;
            addNoteButton.Visible = trashCount == 0;
            trashLeft.Visible = trashCount != 0;
            trashRight.Visible = trashCount != 0;
        }

        /// <summary>
        /// Activates the trash.
        /// </summary>
        /// <param name="point">The point of the particle.</param>
        /// <param name="pitch">The pitch of the particle.</param>
        public void ActivateTrash(Point point, float pitch)
        {
            // Pitch below -8 targets the left bin, above 8 the right, and anything between
            // releases both bins.
            if (pitch < -8)
                trashLeft.Point = trashLeft.Point == null ? point : trashLeft.Point;
            else if (pitch > 8)
                trashRight.Point = trashRight.Point == null ? point : trashRight.Point;
            else
                DeactivateTrash(point);
        }

        /// <summary>
        /// Deactivates the trash can that was active with the specified particle.
        /// </summary>
        /// <param name="point">The particle.</param>
        /// <returns>True if the trash contained a particle, false otherwise.</returns>
        public bool DeactivateTrash(Point point)
        {
            // Checked before clearing, because the clearing below would make the check always
            // false.
            bool wasInTrash = TrashContains(point);

            // Both bins are checked, so the point is released from whichever one holds it.
            if (trashLeft.Point == point)
                trashLeft.Point = null;
            if (trashRight.Point == point)
                trashRight.Point = null;

            return wasInTrash;
        }

        /// <summary>
        /// Determines if the specified point is in the trash.
        /// </summary>
        /// <param name="point">The point.</param>
        /// <returns>
        /// True if the trash contains the specified particle, false otherwise.
        /// </returns>
        public bool TrashContains(Point point)
        {
            return trashLeft.Point == point || trashRight.Point == point;
        }

        #endregion
    }
}
