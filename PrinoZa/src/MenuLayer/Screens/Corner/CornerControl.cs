/*
 * Base class for selectable corner elements whose placement and visibility come from a
 * CornerController of type T. Each property notification from the controller copies its in and out
 * positions into a moving behavior, then shows or hides it over the controller's animation
 * duration. Hit testing treats the corner as a circle: a vector built from the point, the
 * controller's in-position and the bottom corner is compared with a radius scaled from 72
 * reference pixels.
 */
using NotifyPropertyChanged =PrinoZa.Entities.ChangeNotifier;
using PrinoZa.MenuLayer.Controllers.Corners;
using DalviLia.Framework.Forms;
using Microsoft.Xna.Framework;

namespace PrinoZa.MenuLayer.Screens.Corner
{
    /// <summary>
    ///     Represents a corner.
    /// </summary>
    public abstract class CornerControl<T> : UIElement
        where T : CornerController
    {
        public const int InBoundsRadius = 72;
        /// <summary>
        /// This field is static, so every construction overwrites it. A content width of 1600 gives
        /// 144.
        /// </summary>
        public static float InBoundsRadiusPixels;

        MovingBehavior movingBehavior;

        /// <summary>
        ///     Gets the controller for the corner.
        /// </summary>
        public T Controller { get; private set; }

        protected CornerControl(T controller)
        {
            Controller = controller;

            Selectable = true;

            InBoundsRadiusPixels = InBoundsRadius * ScreenManager.ContentResolution.Width / 800f;

            movingBehavior = new MovingBehavior(this);
            movingBehavior.Duration = CornerController.AnimationDuration;
            Controls.Add(movingBehavior);

            Controls.Add(new TapBehavior(this));

            // Once the controller has raised its first notification, the control follows the
            // controller's in and out positions.
            Controller.PropertyChanged += Controller_PropertyChanged;
        }

        /// <summary>
        /// Which property changed is ignored; every notification reapplies both positions and calls
        /// Show or Hide again.
        /// </summary>
        void Controller_PropertyChanged(object sender, System.EventArgs e)
        {
            movingBehavior.InPosition = Controller.InPosition;
            movingBehavior.OutPosition = Controller.OutPosition;

            if (Controller.Visible)
                movingBehavior.Show();
            else
                movingBehavior.Hide();
        }

        public override bool InBounds(Vector2 vector)
        {
            Vector2 delta;

            // Left-aligned corners use an anchor 4% of the screen width in from the left edge; any
            // other alignment uses an anchor 4% in from the right edge. Both use the bottom edge.
            if (Controller.HorizontalAlignment == DalviLia.Framework.Forms.HorizontalAlignment.Left)
            {
                // On a 1000x600 screen with the in-position at (0,0), the point (40,600) gives a
                // delta of (0,0), which is inside.
                delta = new Vector2(vector.X + Controller.InPosition.X - ScreenManager.Resolution.Width*.04f, vector.Y + Controller.InPosition.Y - ScreenManager.Resolution.Height);
            }
            else
            {
                delta = new Vector2(vector.X + Controller.InPosition.X - ScreenManager.Resolution.Width + ScreenManager.Resolution.Width*.04f, vector.Y + Controller.InPosition.Y - ScreenManager.Resolution.Height);
            }

            // The test is strict, so a point exactly on the radius counts as outside.
            return delta.Length() < InBoundsRadiusPixels;
        }
    }
}
