/*
 * Wide tile that carries an on/off switch inside its icon area and forwards the switch's value,
 * colour, requirement check and taps through its own members. The switch sits near the icon's left
 * edge and is vertically centred. It is moved again whenever the icon is resized or the item's
 * initialization state changes. Changes to the switch are re-raised as this item's ValueChanged
 * event.
 */
using System;
using DalviLia.Framework.Forms;
using Microsoft.Xna.Framework;
using PrinoZa.MenuLayer.Screens.SettingsMenu;

namespace PrinoZa.Grid.Views
{
    public class OnOffItem : WideItem
    {
        #region Fields
        private OnOffControl button;
        #endregion

        #region Properties
        public Func<bool> CheckRequirementsFunction
        {
            get { return this.button.CheckRequirementsFunction; }
            set { this.button.CheckRequirementsFunction = value; }
        }

        public bool Value
        {
            get { return this.button.Value; }
            set { this.button.Value = value; }
        }

        public Color ButtonColor
        {
            get { return this.button.FillColor; }
            set { this.button.FillColor = value; }
        }

        /// <summary>
        /// Raised with this item as the sender rather than the inner control, so listeners can tell
        /// which item changed.
        /// </summary>
        public event EventHandler ValueChanged;
        #endregion

        #region Constructors
        public OnOffItem()
        {
            this.button = new OnOffControl(this.ScreenManager);
            this.button.HorizontalAlignment = HorizontalAlignment.Center;
            this.button.VerticalAlignment = VerticalAlignment.Center;
            this.WideTileIcon.Controls.Add(this.button);
            this.button.ValueChanged += Button_ValueChanged;
            this.WideTileIcon.SizeChanged += WideTileIcon_SizeChanged;
            this.InitializedChanged += WideTileIcon_SizeChanged;
        }
        #endregion

        #region Methods
        private void Button_ValueChanged(object sender, System.EventArgs eventArgs)
        {
            // Nothing is raised when there are no subscribers.
            if (this.ValueChanged != null)
                this.ValueChanged(this, EventArgs.Empty);
        }

        private void WideTileIcon_SizeChanged(object sender, System.EventArgs e)
        {
            var res = this.ScreenManager.ContentResolution;
            var resFactor = res.Width / 800f;
            // x is the menu spacing plus 40 units scaled to an 800-wide layout; y is half the
            // icon's height, which with centre alignment centres the switch vertically.
            this.button.Position = new Vector2(global::PrinoZa.MenuLayer.Menu.SpacingPixels + 40 * resFactor, this.WideTileIcon.Size.Height / 2);
        }

        public void OnTap()
        {
            // Forwards a tap straight to the switch; this item adds no handling of its own.
            this.button.OnTap();
        }
        #endregion
    }
}
