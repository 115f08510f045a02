/*
 * Shows a profile screen as a grid of three sections: an Account section with name, coins and
 * Facebook items, and two sheet lists. Taps on the items are forwarded to the
 * ProfileMenuController. When the controller raises PropertyChanged, a refresh is queued on the
 * Update dispatcher. The refresh copies the name, coins and Facebook state into the item models,
 * sets the grid title and rebuilds both sheet sections from the controller's lists. On navigation
 * the screen waits for the controller to load and then has it order the local sheets.
 */
using System;
using PrinoZa.Grid;
using PrinoZa.Grid.Controllers;
using PrinoZa.Grid.Models;
using PrinoZa.MenuLayer.Controllers;
using DalviLia.Framework;
using DalviLia.Framework.Forms;
using DalviLia.Framework.Graphics;
using DalviLia.Framework.Threading;

namespace PrinoZa.MenuLayer.Screens
{
    public class ProfileMenuScreen : GridMenuScreen<ProfileMenuController>
    {
        /// <summary>
        /// These models are the same objects handed to the Account item controllers, so writing to
        /// them is how the refresh updates the visible items.
        /// </summary>
        private ThreeLineItemModel nameModel;
        private ThreeLineItemModel coinsModel;
        private TwoLineItemModel facebookLoginModel;

        public override string Title
        {
            get
            {
                return "Profile";
            }
        }

        public ProfileMenuScreen(ProfileMenuController controller, Layer layer)
            : base(controller, layer)
        {
            // The models are kept in fields; ProfileMenuController_PropertyChanged fills in the
            // values and LoadContent the icons.
            this.nameModel = new ThreeLineItemModel(null, "Name", "Tap to change", null, ColorCollection.GetBackgroundColor(6));
            var nameController = new LabelItemController();
            nameController.Model = this.nameModel;
            nameController.Selected += this.TapToStartController_Selected;

            this.coinsModel = new ThreeLineItemModel(null, "Coins", "Get more", null, ColorCollection.GetBackgroundColor(11));
            var coinsController = new LargeLabelItemController();
            coinsController.Model = this.coinsModel;
            coinsController.Selected += this.CoinsController_Selected;

            this.facebookLoginModel = new TwoLineItemModel(null, "Facebook", null, ColorCollection.GetBackgroundColor(0));
            var facebookLoginController = new TwoLineItemController();
            facebookLoginController.Model = this.facebookLoginModel;
            facebookLoginController.Selected += this.FacebookLoginController_Selected;

            // Sections[1] and Sections[2] are refilled from the controller's sheet lists.
            this.Grid.Sections.Add(new GridSection("Account", new System.Collections.Generic.List<Controller>
            {
                nameController,
                coinsController,
                facebookLoginController
            }));
            // Only InnerItems is replaced on refresh, so the OnlineMenuDefaultController given to
            // each sheet section stays with it across refreshes.
            this.Grid.Sections.Add(new GridSection("My sheets", new System.Collections.Generic.List<Controller>(),
                new OnlineMenuDefaultController(this.Controller, OnlineMenuDefaultController.ControllerType.Sheet)));
            this.Grid.Sections.Add(new GridSection("Bought sheets", new System.Collections.Generic.List<Controller>(),
                new OnlineMenuDefaultController(this.Controller, OnlineMenuDefaultController.ControllerType.Sheet)));

            // The subscription goes to the dispatching handler rather than to the refresh itself,
            // so every change is applied through the Update dispatcher.
            this.Controller.PropertyChanged += this.ProfileMenuController_PropertyChanged_1;
        }

        /// <summary>
        /// FacebookConnected drives both the text and the tap effect: once connected, the item
        /// reads Connected and TapEffect is off. Both sheet sections are rebuilt from scratch on
        /// every change, so new SheetItemControllers replace the old ones each time.
        /// </summary>
        private void ProfileMenuController_PropertyChanged()
        {
            this.nameModel.Description1 = this.Controller.Name;
            this.coinsModel.Description1 = this.Controller.Coins.ToString();
            this.facebookLoginModel.Line2 = this.Controller.FacebookConnected ? "Connected" : "Tap to connect";
            this.facebookLoginModel.TapEffect = !this.Controller.FacebookConnected;

            this.Grid.Title = new TitleController(this.Controller.Name);

            (this.Grid.Sections[1] as GridSection).InnerItems = this.CreateControllers(this.Controller.LocalSheetDescriptions);
            (this.Grid.Sections[2] as GridSection).InnerItems = this.CreateControllers(this.Controller.OnlineSheetDescriptions);
        }

        /// <summary>
        /// Builds one SheetItemController per sheet description, in list order. A null list yields
        /// an empty list, so the section is cleared rather than failing.
        /// </summary>
        private System.Collections.Generic.List<Controller> CreateControllers(
            System.Collections.Generic.List<Entities.SheetDescription> sheets)
        {
            System.Collections.Generic.List<Controller> controllers = new System.Collections.Generic.List<Controller>();

            if (sheets != null)
            {
                foreach (var sheet in sheets)
                {
                    // Each pair of lambdas captures sht, so selecting an item or its details
                    // reports that item's own sheet to the controller.
                    var sht = sheet;
                    SheetItemController controller = new SheetItemController();
                    controller.Model = sheet;
                    controller.Selected +=
                        (o,
                            args) => this.Controller.OnSheetSelected(sht);
                    controller.DetailsSelected +=
                        (o,
                            args) => this.Controller.OnSheetDetailsSelected(sht);

                    controllers.Add(controller);
                }
            }
            return controllers;
        }

        protected override void LoadContent()
        {
            base.LoadContent();

            // Icons are set on the model objects created in the constructor, so the Account items
            // pick them up without being rebuilt.
            this.nameModel.Icon = new Sprite(this.Game.Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Menu/ProfileMenu/Name"));
            this.coinsModel.Icon = new Sprite(this.Game.Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Menu/ProfileMenu/Coins"));
            this.facebookLoginModel.Icon = new Sprite(this.Game.Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Menu/CoinMenu/Facebook"));
        }

        /// <summary>
        /// Because this is async void, the navigation call returns at the first await.
        /// OrderLocalSheets runs only after AssertLoaded(false) has completed.
        /// </summary>
        public override async void OnNavigatedTo()
        {
            base.OnNavigatedTo();

            await this.Controller.AssertLoaded(false);

            this.Controller.OrderLocalSheets();
        }

        private void TapToStartController_Selected(object sender, EventArgs args)
        {
            this.Controller.OnNameSelected();
        }

        private void CoinsController_Selected(object sender, EventArgs args)
        {
            this.Controller.OnCoinsSelected();
        }

        private void FacebookLoginController_Selected(object sender, EventArgs args)
        {
            this.Controller.OnFacebookLoginSelected();
        }

        private void ProfileMenuController_PropertyChanged(object sender, EventArgs args)
        {
            this.ProfileMenuController_PropertyChanged();
        }

        private void ProfileMenuController_PropertyChanged_1(object sender, EventArgs args)
        {
            // BeginInvoke queues the refresh on the Update dispatcher instead of running it inside
            // the event, so models and grid sections change during the update pass.
            this.Dispatcher.BeginInvoke(DispatcherType.Update, new Action(this.ProfileMenuController_PropertyChanged));
        }
    }
}
