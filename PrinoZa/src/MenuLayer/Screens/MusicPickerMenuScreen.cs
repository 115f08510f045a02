/*
 * Lets the user pick a song for a sheet from two grid sections: songs on the device, and songs
 * from the controller's music service. On each controller property change the sections are cleared
 * and rebuilt on the update thread. The device section falls back to a "No matching song" item,
 * and the store section to a search item. A change of the sheet description moves the grid back to
 * the first section. A graphics device reset drops cached album art, and opening the screen logs a
 * store search event with the sheet's artist and title.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using DalviLia.Framework;
using DalviLia.Framework.Extensions;
using DalviLia.Framework.Forms;
using DalviLia.Framework.Graphics;
using DalviLia.Framework.Input;
using DalviLia.Framework.Threading;
using PrinoZa.Entities;
using PrinoZa.Grid;
using PrinoZa.Grid.Controllers;
using PrinoZa.Grid.Models;
using PrinoZa.WebServices;
using PrinoZa.MenuLayer.Controllers;
using PrinoZa.Flurry;

namespace PrinoZa.MenuLayer.Screens
{
    public class MusicPickerMenuScreen : GridMenuScreen<MusicPickerMenuController>
    {
        private TwoLineItemModel noSongModel;

        public override string Title
        {
            get { return "Select a song"; }
        }

        public MusicPickerMenuScreen(MusicPickerMenuController controller, Layer layer)
            : base(controller, layer)
        {
            // Shown in "Your songs" when no song on the device matches; its icon is set in
            // LoadContent.
            noSongModel = new TwoLineItemModel(null, "No matching song", "Get it from the store", ColorCollection.NothingFoundColor);
            noSongModel.TapEffect = false;

            Controller.PropertyChanged += Controller_PropertyChanged1;
            Controller.SheetDescriptionChanged += Controller_PropertyChanged2;
        }

        /// <summary>
        /// Subscribed in LoadContent; it only clears references to album art images.
        /// </summary>
        private void GraphicsDevice_DeviceReset(object sender, EventArgs e)
        {
            // Allow GC to clean up, album art will be reloaded before it's actually used
            foreach (StoreSong song in Controller.StoreSongs)
            {
                song.AlbumArt = null;
            }
        }

        /// <summary>
        /// Rebuilds both sections from scratch, so Sections[0] is always the device songs and
        /// Sections[1] the store songs after this runs. Item controllers from earlier rebuilds are
        /// discarded.
        /// </summary>
        private void MusicPickerMenuController_PropertyChanged()
        {
            var localModel = new List<Controller>();

            foreach (var song in Controller.LocalSongs)
            {
                // Copied so that each item's selection handler passes its own song.
                var local = song;
                var controller = new MatchingSongItemController();
                controller.Model = song;

                controller.Selected += (o, args) => Controller.OnMatchingSongSelected(local);

                localModel.Add(controller);
            }

            {
                var storeModel = new List<Controller>();

                foreach (var song in Controller.StoreSongs)
                {
                    var stSong = song;
                    var controller = new MatchingSongItemController();
                    controller.Model = song;

                    controller.Selected += (o, args) => Controller.OnStoreSongSelected(stSong);

                    storeModel.Add(controller);
                }

                var text = new TwoLineItemController();
                // The shared noSongModel is reused on every rebuild, so its icon from LoadContent
                // carries over.
                text.Model = noSongModel;

                var search = new SearchMenuDefaultController(Controller);

                Grid.Sections.Clear();

                // The text item is this section's default controller, and the section has no
                // load-more controller.
                Grid.Sections.Add(new GridSection("Your songs", localModel,
                        text, null, 4, 4));

                Grid.Sections.Add(new GridSection(Controller.MusicService.Name, storeModel,
                        search, null, 4, 4));
            }
        }

        protected override void LoadContent()
        {
            base.LoadContent();

            noSongModel.Icon = new Sprite(Game.Content.Load<Texture2D>("Menu/Common/NoSong"));

            // Subscribed here and never removed, so each LoadContent call adds one more handler.
            GraphicsDevice.DeviceReset += GraphicsDevice_DeviceReset;
        }

        public override void OnNavigatedTo()
        {
            base.OnNavigatedTo();

            // Log events
            if (Controller.SheetDescription != null)
            {
                var flurryEvent = new FlurryEvent("Store search");
                flurryEvent.AddParameter("Artist", Controller.SheetDescription.SongBase.Artist);
                flurryEvent.AddParameter("Title", Controller.SheetDescription.SongBase.Title);
                flurryEvent.Log();
            }
        }

        #region Event handlers

        private void Controller_PropertyChanged(object sender, EventArgs args)
        {
            MusicPickerMenuController_PropertyChanged();
        }

        void Controller_PropertyChanged1(object sender, EventArgs args)
        {
            // Control properties may not be set on the background thread, so dispatch accordingly
            Dispatcher.BeginInvoke(DispatcherType.Update, MusicPickerMenuController_PropertyChanged);
        }

        void Controller_PropertyChanged2(object sender, EventArgs e)
        {
            Dispatcher.BeginInvoke(DispatcherType.Update, () =>
                {
                    // Returns the grid to the device songs section, which the rebuild keeps at
                    // index 0.
                    Grid.Navigate(Grid.Sections[0], false);
                });
        }

        #endregion
    }
}
