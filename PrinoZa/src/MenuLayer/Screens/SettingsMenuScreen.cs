/*
 * Builds a settings grid of three sections (Settings, Support, Messages) whose rows are backed by
 * models kept in fields, and forwards each tap or switch change to a matching method on the
 * controller. When the controller raises PropertyChanged, a refresh is queued on the dispatcher.
 * That refresh copies the accelerometer and notification flags, the cache size, the local song
 * count and the messages into the models, and rebuilds the message rows. Models are created in the
 * constructor with null icons, and LoadContent fills in the icons afterwards. The drum switch asks
 * the controller whether a change is allowed, while the notification switch allows every change.
 */
using System;
using PrinoZa.Grid;
using PrinoZa.Grid.Controllers;
using PrinoZa.Grid.Models;
using PrinoZa.MenuLayer.Controllers;
using DalviLia.Framework;
using DalviLia.Framework.Forms;
using DalviLia.Framework.Graphics;
using DalviLia.Framework.Info;
using DalviLia.Framework.Threading;

namespace PrinoZa.MenuLayer.Screens
{
    /// <summary>
    /// Settings screen: drum input mode, notifications, cache size, local song count and message
    /// entries.
    /// </summary>
    public class SettingsMenuScreen : GridMenuScreen<SettingsMenuController>
    {
        /// <summary>
        /// Mirrors the controller's AccelerometerEnabled flag; it is a field so that both the
        /// refresh and the ValueChanged handler can reach it.
        /// </summary>
        private OnOffModel drumModel;
        private OnOffModel notificationModel;
        private ThreeLineItemModel cacheModel;
        private ThreeLineItemModel reloadMusicModel;
        private TwoLineItemModel contactUsModel;
        private TwoLineItemModel websiteModel;

        public override string Title
        {
            get
            {
                // Joins the product name with the application version, e.g. "PrinoZa " followed by
                // ApplicationData.Version.
                return string.Concat("PrinoZa ", ApplicationData.Version);
            }
        }

        public SettingsMenuScreen(SettingsMenuController controller, Layer layer)
            : base(controller, layer)
        {
            // The models are kept in fields; SettingsMenuController_PropertyChanged fills in the
            // values and LoadContent the icons.
            this.drumModel = new OnOffModel("Drums", null, ColorCollection.GetBackgroundColor(11), ColorCollection.GetColor(11), this.DrumCheckRequirementsFunction);
            // Subscribes on the model rather than on the controller, because the handler reads the
            // model's settled Value.
            this.drumModel.ValueChanged += this.DrumController_ValueChanged;
            var drumController = new OnOffController();
            drumController.Model = this.drumModel;

            // The requirement function always returns true, so this switch never refuses a change.
            this.notificationModel = new OnOffModel("Notifications", "Daily bonus reminder", ColorCollection.GetBackgroundColor(5), ColorCollection.GetColor(5), () => true);
            this.notificationModel.ValueChanged += this.NotificationController_ValueChanged;
            var notificationController = new OnOffController();
            notificationController.Model = this.notificationModel;

            this.cacheModel = new ThreeLineItemModel(null, "Clear cache", null, null, ColorCollection.GetBackgroundColor(2));
            var cacheController = new LabelItemController();
            cacheController.Model = this.cacheModel;
            cacheController.Selected += this.CachController_Selected;

            this.reloadMusicModel = new ThreeLineItemModel(null, "Reload music", null, null, ColorCollection.GetBackgroundColor(6));
            var musicController = new LabelItemController();
            musicController.Model = this.reloadMusicModel;
            musicController.Selected += this.MusicController_Selected;

            this.contactUsModel = new TwoLineItemModel(null, "Contact us", "Send feedback", ColorCollection.GetBackgroundColor(0));
            var contactUsController = new TwoLineItemController();
            contactUsController.Model = this.contactUsModel;
            contactUsController.Selected += this.ContactUsController_Selected;

            this.websiteModel = new TwoLineItemModel(null, "Website", "Visit us", ColorCollection.GetBackgroundColor(1));
            var websiteController = new TwoLineItemController();
            websiteController.Model = this.websiteModel;
            websiteController.Selected += this.WebsiteController_Selected;

            // Sections[2] is refilled with the messages of the day.
            this.Grid.Sections.Add(new GridSection("Settings", new System.Collections.Generic.List<Controller>
            {
                drumController,
                notificationController
            }));
            // Section order matters: the refresh reads Sections[2] as the message section, so
            // adding a section before Messages would make that cast target the wrong section.
            this.Grid.Sections.Add(new GridSection("Support", new System.Collections.Generic.List<Controller>
            {
                cacheController,
                musicController,
                contactUsController,
                websiteController
            }));
            this.Grid.Sections.Add(new GridSection("Messages", new System.Collections.Generic.List<Controller>(),
                new OnlineMenuDefaultController(this.Controller, OnlineMenuDefaultController.ControllerType.Message)));

            // Every controller change from here on triggers a queued full refresh of the models.
            this.Controller.PropertyChanged += this.SettingsMenuController_PropertyChanged_1;
        }

        /// <summary>
        /// Refreshes all bound models from the controller; grid section 2 is assumed to be a
        /// GridSection holding the messages.
        /// </summary>
        private void SettingsMenuController_PropertyChanged()
        {
            // Overwrites the switch from the controller, so the controller's flag wins over
            // whatever the slider showed.
            this.drumModel.Value = this.Controller.AccelerometerEnabled;
            // The drum hint text follows the same flag as the switch, so both always change
            // together.
            this.drumModel.Line2 = this.Controller.AccelerometerEnabled ? "Shake your device to catch the drums" : "Tap the drums to catch them";

            this.notificationModel.Value = this.Controller.NotificationEnabled;

            // Cache size is shown with one decimal, e.g. 12.345 becomes "12.3 MB".
            this.cacheModel.Line2 = string.Format("{0:0.0} MB", this.Controller.CacheSize);

            // Counts local songs through the menu's repository, e.g. 42 local songs show "42
            // songs".
            this.reloadMusicModel.Line2 = string.Concat(this.Controller.Menu.Repository.SongRepository.LocalSongs.Count, " songs");

            (this.Grid.Sections[2] as GridSection).InnerItems = this.CreateControllers(this.Controller.Messages);
        }

        /// <summary>
        /// Returns a new list on each call, so the section's InnerItems are replaced wholesale
        /// instead of being edited, and rows keep the order of the messages.
        /// </summary>
        private System.Collections.Generic.List<Controller> CreateControllers(
            System.Collections.Generic.List<Entities.MessageOfTheDay> messages)
        {
            System.Collections.Generic.List<Controller> controllers = new System.Collections.Generic.List<Controller>();

            // Null messages give an empty list, which clears section 2.
            if (messages != null)
            {
                foreach (var message in messages)
                {
                    // Copy captured by the handler so each row selects its own message.
                    var msg = message;
                    MessageItemController controller = new MessageItemController();
                    // The message entity itself serves as the row's model, so the row shows the
                    // entity's current data.
                    controller.Model = message;
                    controller.Selected +=
                        (o,
                            args) => this.Controller.OnMessageSelected(msg);

                    controllers.Add(controller);
                }
            }

            return controllers;
        }

        protected override void LoadContent()
        {
            base.LoadContent();

            // Assigns icons to models that were created without one; these loads go through
            // Game.Content.
            this.cacheModel.Icon = new Sprite(this.Game.Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Menu/SettingsMenu/ClearCache"));
            this.reloadMusicModel.Icon = new Sprite(this.Game.Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Menu/SettingsMenu/ReloadMusic"));
            this.contactUsModel.Icon = new Sprite(this.Game.Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Menu/SettingsMenu/ContactUs"));
            this.websiteModel.Icon = new Sprite(this.Game.Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Menu/SettingsMenu/Website"));
        }

        /// <summary>
        /// Used by the drum switch to allow or refuse a tap before the slider moves.
        /// </summary>
        private bool DrumCheckRequirementsFunction()
        {
            // The controller's answer alone decides whether the drum switch may change.
            return this.Controller.CheckAccelerometerRequirements(false);
        }

        /// <summary>
        /// Pushes the switch state to the controller after the slider has settled and Value
        /// changed.
        /// </summary>
        private void DrumController_ValueChanged(object sender, EventArgs args)
        {
            // Writes the switch value back to the controller, which may raise PropertyChanged and
            // queue another refresh.
            this.Controller.AccelerometerEnabled = this.drumModel.Value;
        }

        private void NotificationController_ValueChanged(object sender, EventArgs args)
        {
            // Same write-back as for the drums; no requirement check is needed because the
            // notification switch always accepts.
            this.Controller.NotificationEnabled = this.notificationModel.Value;
        }

        private void CachController_Selected(object sender, EventArgs args)
        {
            // Forwards the tap; the shown cache size is only updated when the controller later
            // raises PropertyChanged.
            this.Controller.OnCacheClearSelected();
        }

        private void MusicController_Selected(object sender, EventArgs args)
        {
            // Forwards the tap; the song count is redrawn by the next refresh.
            this.Controller.OnReloadMusicLibrarySelected();
        }

        private void ContactUsController_Selected(object sender, EventArgs args)
        {
            // Forwards the tap to the controller without changing any model.
            this.Controller.OnContactUsSelected();
        }

        private void WebsiteController_Selected(object sender, EventArgs args)
        {
            // Forwards the tap to the controller without changing any model.
            this.Controller.OnWebsiteSelected();
        }

        private void SettingsMenuController_PropertyChanged(object sender, EventArgs args)
        {
            // Adapts the event signature to the parameterless refresh.
            this.SettingsMenuController_PropertyChanged();
        }

        /// <summary>
        /// Queues the refresh on the dispatcher at low priority.
        /// </summary>
        private void SettingsMenuController_PropertyChanged_1(object sender, EventArgs args)
        {
            // BeginInvoke queues the refresh instead of running it now. Each PropertyChanged
            // raised before the refresh runs queues its own full refresh.
            this.Dispatcher.BeginInvoke(DispatcherType.Update, new Action(this.SettingsMenuController_PropertyChanged));
        }
    }
}
