/*
 * Shows one status tile for an online menu list, chosen from the menu controller's load state:
 * loading, connection failed or nothing found. The constructor builds the three status models and
 * subscribes to the controller's PropertyChanged. Each change is posted to the Update dispatcher,
 * which then swaps the current Model. Icons are loaded on the first Bind, when a view and its game
 * content are available. Selecting the tile after a failure asks the controller to load online
 * again.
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
    public class OnlineMenuDefaultController : RotatingItemController
    {
        /// <summary>
        /// Loading, failure and empty-result models are built once and reused, and only the Model
        /// reference changes between them.
        /// </summary>
        private RotatingItemModel loadingModel;
        private TwoLineItemModel connectionFailedModel;
        private TwoLineItemModel nothingFoundModel;

        public MenuController Controller
        {
            get;
            private set;
        }

        public ControllerType Type
        {
            get;
            private set;
        }

        public OnlineMenuDefaultController(MenuController controller, ControllerType type)
        {
            Controller = controller;
            Type = type;

            loadingModel = new RotatingItemModel(null, "Loading...", null, ColorCollection.LoadingColor, true);
            loadingModel.TapEffect = false;
            connectionFailedModel = new TwoLineItemModel(null, "Connection failed", "Try again?", ColorCollection.ConnectionFailedColor);
            nothingFoundModel = new TwoLineItemModel(null, "Nothing found", null, ColorCollection.NothingFoundColor);
            nothingFoundModel.TapEffect = false;

            Selected += OnlineMenuDefaultController_Selected;
            // The state update runs later through the Update dispatcher, not on the thread that
            // raised PropertyChanged.
            Controller.PropertyChanged += (sender, args) => controller.Menu.ScreenManager.Dispatcher.BeginInvoke(DispatcherType.Update, Controller_PropertyChanged);

            // initial binding
            Controller_PropertyChanged();
        }

        /// <summary>
        /// Icons need View.ScreenManager.Game, which exists only once a view is bound, so they are
        /// loaded here. A null loading icon marks the first Bind.
        /// </summary>
        protected override void Bind()
        {
            if (loadingModel.Icon == null)
            {
                var game = View.ScreenManager.Game;
                loadingModel.Icon = new Sprite(game.Content.Load<Texture2D>("Menu/Common/Loading"));
                connectionFailedModel.Icon = new Sprite(game.Content.Load<Texture2D>("Menu/Common/ConnectionFailed"));

                switch (Type)
                {
                    case ControllerType.Song:
                        nothingFoundModel.Icon = new Sprite(game.Content.Load<Texture2D>("Menu/Common/NoSong"));
                        break;
                    case ControllerType.Sheet:
                        nothingFoundModel.Icon = new Sprite(game.Content.Load<Texture2D>("Menu/Common/NoSheet"));
                        break;
                    case ControllerType.InAppPurchase:
                        nothingFoundModel.Icon = new Sprite(game.Content.Load<Texture2D>("Menu/Common/NoIAP"));
                        break;
                    // Leaderboard loads no icon, so its nothing-found model keeps a null icon.
                    case ControllerType.Leaderboard:
                        break;
                    case ControllerType.Message:
                        nothingFoundModel.Icon = new Sprite(game.Content.Load<Texture2D>("Menu/Common/NoIAP"));
                        break;
                    default:
                        // Any type not listed here throws on the first Bind.
                        throw new ArgumentOutOfRangeException();
                }
            }

            base.Bind();
        }

        /// <summary>
        /// NotLoaded and Loading both show the loading model, and LoadedOnline shows the
        /// nothing-found model. Any other state throws.
        /// </summary>
        private void Controller_PropertyChanged()
        {
            switch (Controller.LoadState)
            {
                case LoadState.NotLoaded:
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
        /// Only a failed load is retried, and taps in other states do nothing. The call is awaited
        /// inside an async void handler, so the caller does not wait for it.
        /// </summary>
        async void OnlineMenuDefaultController_Selected(object sender, EventArgs e)
        {
            if (Controller.LoadState == LoadState.LoadFailed)
            {
                await Controller.AssertLoaded(online: true);
            }
        }

        public enum ControllerType
        {
            Song,
            Sheet,
            InAppPurchase,
            Leaderboard,
            Message
        }
    }
}
