/*
 * Builds a screen that cannot be selected, with two ScreenAnimation instances, one created with
 * false for NormalAnimation and one with true for BackstackAnimation, and an UnsnapButton added to
 * its Controls whose Tap is routed to UnsnapButton_Tap.
 */
using DalviLia.Framework.Input.Touch;

namespace DalviLia.Framework.Forms
{
    public class SnappedScreen : Screen
    {
        #region Constructors

        public SnappedScreen(Layer layer)
            : base(layer)
        {
            this.Selectable = false;
            this.NormalAnimation = new ScreenAnimation(this, false);
            this.BackstackAnimation = new ScreenAnimation(this, true);
            this.UnsnapButton = new Button(this.ScreenManager);
            this.UnsnapButton.Tap += this.UnsnapButton_Tap;
            this.Controls.Add(this.UnsnapButton);
        }

        #endregion

        #region Properties

        public Button UnsnapButton { get; private set; }

        #endregion

        private void UnsnapButton_Tap(object sender, GestureEventArgs e)
        {
        }
    }
}
