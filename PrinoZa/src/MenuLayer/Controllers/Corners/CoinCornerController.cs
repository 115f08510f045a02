/*
 * Shows a right-aligned corner for the user's coin balance and daily-bonus state, and opens the
 * coin menu screen when selected. It follows the same visibility rule as the back corner: hidden
 * while a main menu screen tops the main menu layer, recomputed on each change to the layer's next
 * screen. Every monetization property change is re-raised as this controller's own change
 * notification, so readers of Coins and DailyBonusReady are prompted to read again.
 */
using PrinoZa.Entities;
using PrinoZa.Tutorials;
using System;
using System.Linq.Expressions;
using DalviLia.Framework.Forms;
using DalviLia.Framework.Graphics;
using DalviLia.Framework.Web;

namespace PrinoZa.MenuLayer.Controllers.Corners
{
    public class CoinCornerController : CornerController
    {
        /// <summary>
        /// Neither property stores anything; each read goes straight to the repository's
        /// monetization data.
        /// </summary>
        public int Coins { get { return Menu.Repository.Monetization.Coins; } }
        public bool DailyBonusReady { get { return Menu.Repository.Monetization.DailyBonusReady; } }

        public CoinCornerController(Menu menu)
            : base(menu)
        {
            this.HorizontalAlignment = DalviLia.Framework.Forms.HorizontalAlignment.Right;
            // Whichever monetization property changed, this raises the same parameterless
            // notification.
            Menu.Repository.Monetization.PropertyChanged += (sender, e) => OnPropertyChanged();
            Menu.MainMenuScreen.Layer.NextChanged += BackCornerController_NextChanged;
        }

        void BackCornerController_NextChanged(object sender, EventArgs e)
        {
            Visible = GetVisible();
        }

        private bool GetVisible()
        {
            var topScreen = this.GetTopScreen(this.Menu.MainMenuScreen.Layer);
            // A null top screen fails this check, so the corner shows.
            if (topScreen is MenuLayer.Screens.MainMenuScreen)
            {
                return false;
            }
            return true;
        }
        protected override void Initialize()
        {
            this.Visible = GetVisible();
        }

        public override void OnSelected()
        {
            // Unselectable corners ignore the selection and leave the current screen in place.
            if (!Selectable)
                return;

            Menu.CoinMenuScreen.Navigate();
        }
    }
}
