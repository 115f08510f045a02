/*
 * Turns a touch into a cursor pitch. On selection and on each move, the touch position is
 * converted into the parent's coordinates, then into an angle and a pitch through the end zone's
 * interpolation. Selection also starts the cursor, and deselection stops it.
 */
using PrinoZa.BackgroundLayer.Screens;
using DalviLia.Framework.Forms;
using DalviLia.Framework.Input.Touch;

namespace PrinoZa.GameScreen
{
    public class TouchCursor : Cursor
    {
        public TouchCursor(CursorManager cursorManager)
            : base(cursorManager)
        {
            Selected += Cursor_Selected;
            Moved += Cursor_Moved;
            Deselected += Cursor_Deselected;
        }

        private void Cursor_Selected(object sender, SelectionEventArgs e)
        {
            // Pitch is set before Start, so it already holds the touch's value when Start runs.
            SetPitch(e.Id);
            Start();
        }
        private void Cursor_Moved(object sender, TouchEventArgs e)
        {
            SetPitch(e.Id);
        }
        private void Cursor_Deselected(object sender, SelectionEventArgs e)
        {
            Stop();
        }
        private void SetPitch(int id)
        {
            Interpolation interpolation = CursorManager.GameScreen.EndZoneScreen.Interpolation;
            double angle = interpolation.ToAngle(Parent.PointToClient(InputManager.GetPosition(id)));
            Pitch = interpolation.ToPitch(angle);
        }
    }
}
