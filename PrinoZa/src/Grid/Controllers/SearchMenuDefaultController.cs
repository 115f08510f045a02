/*
 * Shows the single status tile of a search list and starts the search when tapped. The menu
 * controller's load state picks one of four reused models: a prompt, searching, connection failed
 * or nothing found. State changes arrive through PropertyChanged and are posted to the Update
 * dispatcher before the Model is swapped. Icons are loaded on the first Bind.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using DalviLia.Framework.Graphics;
using DalviLia.Framework.Forms;
using DalviLia.Framework.Input.Touch;
using DalviLia.Framework.Threading;

using PrinoZa.Entities;
using PrinoZa.MenuLayer.Controllers;
using PrinoZa.Grid.Models;

namespace PrinoZa.Grid.Controllers
{
    public class SearchMenuDefaultController : RotatingItemController
    {
        private TwoLineItemModel searchModel;
        private RotatingItemModel loadingModel;
        private TwoLineItemModel connectionFailedModel;
        private TwoLineItemModel nothingFoundModel;

        public MenuController Controller
        {
            get;
            private set;
        }

        public SearchMenuDefaultController(MenuController controller)
        {
            Controller = controller;

            // The prompt model uses the fill colour that ColorCollection returns for 0.
            searchModel = new TwoLineItemModel(null, "Tap to search", null, ColorCollection.GetBackgroundColor(0));
            loadingModel = new RotatingItemModel(null, "Searching...", null, ColorCollection.LoadingColor, true);
            loadingModel.TapEffect = false;
            connectionFailedModel = new TwoLineItemModel(null, "Connection failed", "Try again?", ColorCollection.ConnectionFailedColor);
            nothingFoundModel = new TwoLineItemModel(null, "Nothing found", null, ColorCollection.NothingFoundColor);
            nothingFoundModel.TapEffect = false;

            Selected += SearchMenuDefaultController_Selected;
            // The model swap runs later through the Update dispatcher, not on the thread that
            // raised PropertyChanged.
            Controller.PropertyChanged += (sender, args) => controller.Menu.ScreenManager.Dispatcher.BeginInvoke(DispatcherType.Update, Controller_PropertyChanged);

            // initial binding
            Controller_PropertyChanged();
        }

        protected override void Bind()
        {
            // The prompt's icon stays null until the first Bind, so this block runs once, when
            // game content is available through the view.
            if (searchModel.Icon == null)
            {
                var game = View.ScreenManager.Game;
                searchModel.Icon = new Sprite(game.Content.Load<Texture2D>("Menu/MusicPickerMenu/SearchSong"));
                loadingModel.Icon = new Sprite(game.Content.Load<Texture2D>("Menu/Common/Loading"));
                connectionFailedModel.Icon = new Sprite(game.Content.Load<Texture2D>("Menu/Common/ConnectionFailed"));
                nothingFoundModel.Icon = new Sprite(game.Content.Load<Texture2D>("Menu/Common/NoSong"));
            }

            base.Bind();
        }

        private void Controller_PropertyChanged()
        {
            switch (Controller.LoadState)
            {
                // Unlike the online list tile, NotLoaded shows the tap-to-search prompt, not a
                // loading tile.
                case LoadState.NotLoaded:
                    Model = searchModel;
                    break;
                case LoadState.Loading:
                    Model = loadingModel;
                    break;
                case LoadState.LoadFailed:
                    Model = connectionFailedModel;
                    break;
                case LoadState.LoadedOnline:
                    Model = nothingFoundModel;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Starts a load from the prompt or after a failure. AssertLoaded is not awaited, so the
        /// handler returns right away, and state changes come back through PropertyChanged.
        /// </summary>
        void SearchMenuDefaultController_Selected(object sender, EventArgs e)
        {
            if (Controller.LoadState == LoadState.NotLoaded || Controller.LoadState == LoadState.LoadFailed)
            {
                Controller.AssertLoaded(online: true);
            }
        }
    }
}
