/*
 * Shows a left-aligned back-button sprite in a menu corner and turns a selection into a back press
 * on the screen manager. The corner is hidden whenever a main menu screen is on top of the main
 * menu layer. Its visibility is set once in Initialize and then recomputed on every change to the
 * layer's next screen.
 */
using Microsoft.Xna.Framework.Input;
using System;
using DalviLia.Framework.Forms;
using DalviLia.Framework.Graphics;

namespace PrinoZa.MenuLayer.Controllers.Corners
{
    public class BackCornerController : SpriteCornerController
    {
        public BackCornerController(Menu menu)
            : base(menu)
        {
            this.HorizontalAlignment = DalviLia.Framework.Forms.HorizontalAlignment.Left;
            // Without this subscription, Visible would keep the value Initialize gave it after
            // later navigation.
            Menu.MainMenuScreen.Layer.NextChanged += BackCornerController_NextChanged;
        }

        void BackCornerController_NextChanged(object sender, EventArgs e)
        {
            Visible = GetVisible();
        }

        private bool GetVisible()
        {
            var topScreen = this.GetTopScreen(this.Menu.MainMenuScreen.Layer);
            // Only a main menu screen on top hides the corner. Any other screen, or no screen at
            // all, leaves it visible.
            if (topScreen is MenuLayer.Screens.MainMenuScreen)
            {
                return false;
            }
            return true;
        }
        protected override void Initialize()
        {
            this.Visible = GetVisible();
            this.Sprite = new Sprite(PrinoZaGame.Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Menu/Common/BackButton"));
        }

        public override void OnSelected()
        {
            // When the corner is not selectable, the back press is not raised.
            if (!Selectable)
                return;

            PrinoZaGame.ScreenManager.RaiseBackPressed();
        }

    }
}
