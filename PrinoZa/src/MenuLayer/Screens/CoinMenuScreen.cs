/*
 * Shows the store screen: one grid section of free-coin bonus items and one of purchasable
 * products, backed by a CoinMenuController. Each bonus item keeps an active and an inactive model,
 * and a refresh method fills their text from the controller and monetization settings, picks one
 * model per item from the controller's flags, and rebuilds the product section. The refresh runs
 * whenever the controller raises PropertyChanged, queued through the Update dispatcher. Icons are
 * loaded in LoadContent and the restore item's model in Initialize, while Update rewrites the
 * daily bonus countdown every frame until the bonus is ready.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using PrinoZa.Grid;
using PrinoZa.Grid.Controllers;
using PrinoZa.Grid.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using PrinoZa.MenuLayer.Controllers;
using DalviLia.Framework.Forms;
using DalviLia.Framework.Graphics;
using DalviLia.Framework.Store;
using DalviLia.Framework.Threading;
using PrinoZa.Flurry;
using PrinoZa.WebServices;

namespace PrinoZa.MenuLayer.Screens
{
    public class CoinMenuScreen : GridMenuScreen<CoinMenuController>
    {
        /// <summary>
        /// Tint for each product row, looked up by the lower-cased product id in GetModel; ids
        /// without an entry fall back to the "default" green.
        /// </summary>
        private static readonly Dictionary<string, Color> Colors;

        /// <summary>
        /// The active/inactive pairs are swapped onto the same item controller, so the row changes
        /// look without the grid being rebuilt.
        /// </summary>
        private DailyBonusItemModel dailyBonusActiveModel;
        private DailyBonusItemModel dailyBonusInactiveModel;
        private TwoLineItemModel doublerPurchaseActiveModel;
        private TwoLineItemModel doublerPurchaseInactiveModel;
        private TwoLineItemModel facebookBonusActiveModel;
        private TwoLineItemModel facebookBonusInactiveModel;
        private TwoLineItemModel twitterBonusActiveModel;
        private TwoLineItemModel twitterBonusInactiveModel;
        private TwoLineItemModel shareReferralModel;
        private TwoLineItemModel enterReferralActiveModel;
        private TwoLineItemModel enterReferralInactiveModel;
        private DailyBonusItemController dailyBonusController;
        private TwoLineItemController doublerPurchaseController;
        private TwoLineItemController facebookBonusController;
        private TwoLineItemController twitterBonusController;
        private TwoLineItemController shareReferralController;
        private TwoLineItemController enterReferralController;
        private InAppProductController restoreController;
        /// <summary>
        /// Reused by Update to build the countdown text; it is cleared and refilled each frame.
        /// </summary>
        private DalviLia.Framework.Text.String dailyBonusStringBuilder;

        public override string Title => "Store";

        static CoinMenuScreen()
        {
            Colors = new Dictionary<string, Color>
            {
                {"default", new Color(61, 216, 0) },
                {"difficulty", new Color(216, 0, 0) },
                {"doubler", new Color(184, 0, 209) },
                {"fanpack", new Color(234, 198, 0) },
 
                {"coins100", new Color(61, 216, 0) },
                {"coins300", new Color(61, 216, 0) },
                {"coins500", new Color(61, 216, 0) },
                {DefaultIcon, new Color(61, 216, 0) },            
            };
        }

        /// <summary>
        /// Serves both as the fallback texture name and as a color key; being const, it is usable
        /// in the static constructor above its declaration.
        /// </summary>
        private const string DefaultIcon = "coins1000";

        public CoinMenuScreen(CoinMenuController controller, Layer layer)
            : base(controller, layer)
        {
            // Each bonus item has an active and an inactive model; CoinMenuController_PropertyChanged
            // fills in the amounts and picks one of the two. Icons are set in LoadContent, the daily
            // bonus icon in CoinMenuController_PropertyChanged.
            dailyBonusActiveModel = new DailyBonusItemModel(null, "Daily bonus", null, "Ready!", null, ColorCollection.GetBackgroundColor(11), true);
            dailyBonusInactiveModel = new DailyBonusItemModel(null, "Daily bonus", null, "Next bonus in", null, ColorCollection.GetBackgroundColor(11), false);
            dailyBonusInactiveModel.TapEffect = false;
            doublerPurchaseActiveModel = new TwoLineItemModel(null, null, null, Colors["doubler"]);
            doublerPurchaseInactiveModel = new TwoLineItemModel(null, null, null, Colors["doubler"]);
            doublerPurchaseInactiveModel.TapEffect = false;
            facebookBonusActiveModel = new TwoLineItemModel(null, "Like us", null, ColorCollection.GetBackgroundColor(0));
            facebookBonusInactiveModel = new TwoLineItemModel(null, "Liked", null, ColorCollection.GetBackgroundColor(0));
            twitterBonusActiveModel = new TwoLineItemModel(null, "Follow us", null, ColorCollection.GetBackgroundColor(1));
            twitterBonusInactiveModel = new TwoLineItemModel(null, "Followed", null, ColorCollection.GetBackgroundColor(1));
            shareReferralModel = new TwoLineItemModel(null, "Invite friends", null, ColorCollection.GetBackgroundColor(5));
            enterReferralActiveModel = new TwoLineItemModel(null, "Enter referral code", null, ColorCollection.GetBackgroundColor(6));
            enterReferralInactiveModel = new TwoLineItemModel(null, "Referral code", "Entered", ColorCollection.GetBackgroundColor(6));
            enterReferralInactiveModel.TapEffect = false;

            dailyBonusController = new DailyBonusItemController();
            dailyBonusController.Selected += DailyBonusController_Selected;
            doublerPurchaseController = new TwoLineItemController();
            doublerPurchaseController.Selected += DoublerPurchaseController_Selected;
            facebookBonusController = new TwoLineItemController();
            facebookBonusController.Selected += FacebookBonusController_Selected;
            twitterBonusController = new TwoLineItemController();
            twitterBonusController.Selected += TwitterBonusController_Selected;
            shareReferralController = new TwoLineItemController();
            shareReferralController.Selected += ShareReferralController_Selected;
            enterReferralController = new TwoLineItemController();
            enterReferralController.Selected += EnterReferralController_Selected;
            // Its model is made in Initialize, once the content can be loaded.
            restoreController = new InAppProductController();
            restoreController.Selected += RestoreController_Selected;

            dailyBonusStringBuilder = new DalviLia.Framework.Text.String();

            // Sections[0] holds the bonus items, Sections[1] the products of the store.
            Grid.Sections.Add(new GridSection("Free coins", new List<Controller>
            {
                dailyBonusController,
                doublerPurchaseController,
                facebookBonusController,
                twitterBonusController,
                shareReferralController,
                enterReferralController
            }));
            // Starts with no items; CoinMenuController_PropertyChanged fills it with one row per
            // product plus the restore row.
            Grid.Sections.Add(new GridSection("Buy coins", new List<Controller>(),
                new OnlineMenuDefaultController(Controller, OnlineMenuDefaultController.ControllerType.InAppPurchase)));

            // Subscribes through the background handler, so every refresh is queued on the Update
            // dispatcher instead of running inside the event call.
            Controller.PropertyChanged += Controller_ChangedFromBackground;
        }


        private async void DailyBonusController_Selected(object sender, EventArgs e)
        {
            await Controller.OnDailyBonusSelected();
        }

        private async void DoublerPurchaseController_Selected(object sender, EventArgs e)
        {
            await Controller.OnProductSelected(Controller.Doubler);
        }

        private void FacebookBonusController_Selected(object sender, EventArgs e)
        {
            Controller.OnFacebookBonusSelected();
        }

        private void TwitterBonusController_Selected(object sender, EventArgs e)
        {
            Controller.OnTwitterBonusSelected();
        }

        private async void ShareReferralController_Selected(object sender, EventArgs e)
        {
            await Controller.OnShareReferralSelected();
        }

        

        private async void EnterReferralController_Selected(object sender, EventArgs e)
        {
            await Controller.OnEnterReferralSelected();
        }

        /// <summary>
        /// Refreshes all bonus texts, picks the model for each bonus row and rebuilds the product
        /// rows; it reads settings straight from the repository, so it must run after those are
        /// available.
        /// </summary>
        private void CoinMenuController_PropertyChanged()
        {
            dailyBonusActiveModel.Line2 = Controller.DailyBonusAmount + Menu.CoinCharacter + " for free";
            dailyBonusInactiveModel.Line2 = dailyBonusActiveModel.Line2;
            // The daily bonus icon follows the doubler state: with the doubler purchased it shows
            // the BuyDoubler texture, otherwise the DailyBonus one.
            dailyBonusActiveModel.Icon = new Sprite(Game.Content.Load<Texture2D>(Controller.DoublerPurchased ? "Menu/CoinMenu/BuyDoubler" : "Menu/CoinMenu/DailyBonus"));
            dailyBonusInactiveModel.Icon = dailyBonusActiveModel.Icon;

            // The purchased (inactive) doubler row states the current daily amount, while the
            // active row offers twice it, e.g. 50 becomes "Want to get 100".
            doublerPurchaseInactiveModel.Line1 = "You will get " + Controller.DailyBonusAmount;
            doublerPurchaseInactiveModel.Line2 = "free" + Menu.CoinCharacter + " a day";
            doublerPurchaseActiveModel.Line1 = "Want to get " + (Controller.DailyBonusAmount * 2);
            doublerPurchaseActiveModel.Line2 = "free" + Menu.CoinCharacter + " a day?";
            facebookBonusActiveModel.Line2 = Controller.Menu.Repository.Monetization.Settings.FacebookBonus + Menu.CoinCharacter + " for free";
            facebookBonusInactiveModel.Line2 = facebookBonusActiveModel.Line2;
            twitterBonusActiveModel.Line2 = Controller.Menu.Repository.Monetization.Settings.TwitterBonus + Menu.CoinCharacter + " for free";
            twitterBonusInactiveModel.Line2 = twitterBonusActiveModel.Line2;
            // A zero inviter bonus leaves the invite row with an empty second line.
            if (Controller.Menu.Repository.Monetization.Settings.ReferralInviterBonus > 0)
            {
                if (Controller.Menu.Repository.Monetization.Settings.ReferralCount > 0)
                {
                    // Shows the total for all referrals, e.g. a bonus of 50 with a count of 3
                    // gives "Get 150" and the coin character; with no count only "Get" and the
                    // coin character appear.
                    shareReferralModel.Line2 = "Get " + Controller.Menu.Repository.Monetization.Settings.ReferralInviterBonus * Controller.Menu.Repository.Monetization.Settings.ReferralCount + Menu.CoinCharacter;
                }
                else
                {
                    shareReferralModel.Line2 = "Get" + Menu.CoinCharacter;
                }                
            }
            else
            {
                shareReferralModel.Line2 = "";                
            }
            if (Controller.Menu.Repository.Monetization.Settings.ReferralInvitedBonus > 0)
            {
                enterReferralActiveModel.Line2 = "Get " + Controller.Menu.Repository.Monetization.Settings.ReferralInvitedBonus + Menu.CoinCharacter;
            }
            else
            {
                enterReferralActiveModel.Line2 = "";
            }
            // Each flag selects which model is shown; note the doubler is inverted, since buying
            // it moves the row to its inactive model.
            dailyBonusController.Model = Controller.DailyBonusReady ? dailyBonusActiveModel : dailyBonusInactiveModel;
            doublerPurchaseController.Model = Controller.DoublerPurchased ? doublerPurchaseInactiveModel : doublerPurchaseActiveModel;
            facebookBonusController.Model = Controller.FacebookBonusClaimed ? facebookBonusInactiveModel : facebookBonusActiveModel;
            twitterBonusController.Model = Controller.TwitterBonusClaimed ? twitterBonusInactiveModel : twitterBonusActiveModel;
            shareReferralController.Model = shareReferralModel;
            enterReferralController.Model = Controller.Referred ? enterReferralInactiveModel : enterReferralActiveModel;

            var items = (Grid.Sections[1] as GridSection).InnerItems;
            // Product rows are rebuilt from scratch on every refresh, so the old controllers and
            // their handlers are dropped here.
            items.Clear();

            foreach (var prod in Controller.InAppProducts)
            {
                var inappController = new InAppProductController();
                inappController.Model = GetModel(prod);
                // Each lambda captures its own copy, so each row buys the product it was built
                // for.
                var prd = prod;
                inappController.Selected += (o, args) => Controller.OnProductSelected(prd);
                items.Add(inappController);
            }

            // The restore row goes last, and only when at least one product is listed.
            if (Controller.InAppProducts.Count > 0)
            {
                items.Add(restoreController);
            }
        }

        public override void Initialize()
        {
            base.Initialize();

            // The restore row reuses the product row types through a product with id "restore";
            // only its Selected handler gives it a different action.
            var restore = new InAppProduct("restore", "Restore purchases", "If you miss some items you purchased, press this button", "", InAppProductType.Consumable);

            // Its texture and blue tint are set here rather than taken from Colors or the id-based
            // texture lookup in GetModel.
            var model = new InAppProductModel(restore, new Sprite(Game.Content.Load<Texture2D>("Menu/CoinMenu/Restore")), new Color(0, 192, 255), true);

            restoreController.Model = model;
        }

        protected override void LoadContent()
        {
            base.LoadContent();

            // The inactive doubler, Facebook, Twitter and referral models all share the "Bought"
            // texture as their done marker.
            doublerPurchaseActiveModel.Icon =
            new Sprite(Game.Content.Load<Texture2D>("Menu/CoinMenu/BuyDoubler"));
            doublerPurchaseInactiveModel.Icon =
                new Sprite(Game.Content.Load<Texture2D>("Menu/CoinMenu/Bought"));

            facebookBonusActiveModel.Icon =
                new Sprite(Game.Content.Load<Texture2D>("Menu/CoinMenu/Facebook"));
            facebookBonusInactiveModel.Icon =
                new Sprite(Game.Content.Load<Texture2D>("Menu/CoinMenu/Bought"));
            twitterBonusActiveModel.Icon =
                new Sprite(Game.Content.Load<Texture2D>("Menu/CoinMenu/Twitter"));
            twitterBonusInactiveModel.Icon =
                new Sprite(Game.Content.Load<Texture2D>("Menu/CoinMenu/Bought"));
            shareReferralModel.Icon =
                new Sprite(Game.Content.Load<Texture2D>("Menu/CoinMenu/InviteFriends"));
            enterReferralActiveModel.Icon =
                new Sprite(Game.Content.Load<Texture2D>("Menu/CoinMenu/EnterReferral"));
            enterReferralInactiveModel.Icon =
                new Sprite(Game.Content.Load<Texture2D>("Menu/CoinMenu/Bought"));
        }

        private InAppProductModel GetModel(InAppProduct product)
        {
            // Purchase state decides both the icon and the last model argument, which is true only
            // for products not yet bought.
            bool bought = Controller.Menu.Repository.Monetization.IsProductPurchased(product.ProductId);
            Sprite sprite;

            try
            {
                // The texture name comes from the lower-cased id, e.g. "Coins500" loads
                // "Menu/CoinMenu/coins500"; a bought product shows "Bought" instead.
                sprite = new Sprite(Game.Content.Load<Texture2D>(bought ? "Menu/CoinMenu/Bought" : "Menu/CoinMenu/" + product.ProductId.ToLowerInvariant()));
            }
            catch
            {
                // Any load failure is logged and the coins1000 icon is used, so a product with no
                // texture of its own still gets a row.
                Logger.WriteLine("Failed to load picture for " + product.ProductId);
                sprite = new Sprite(Game.Content.Load<Texture2D>("Menu/CoinMenu/" + DefaultIcon));
            }
            Color color;
            if (!Colors.TryGetValue(product.ProductId.ToLowerInvariant(), out color))
            {
                Logger.WriteLine("Failed to get color for " + product.ProductId);
                color = Colors["default"];
            }

            var model = new InAppProductModel(product, sprite, color, !bought);

            return model;
        }


        public override void OnNavigatedTo()
        {
            base.OnNavigatedTo();
            // Logs an analytics event on each visit with the current coin count and whether the
            // "fanpack" product is owned.
            FlurryEvent flurryEvent = new FlurryEvent("Coin menu opened");
            flurryEvent.AddParameter("Current coins", Controller.Menu.Repository.Monetization.Coins.ToString());
            flurryEvent.AddParameter("Fan pack", Controller.Menu.Repository.Monetization.IsProductPurchased("fanpack") ? "True" : "False");
            flurryEvent.AddParameter("Source", "CoinCornerController");
            flurryEvent.Log();
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            // Only the inactive model shows a countdown, so the text is built only while the bonus
            // is not ready.
            if (!Controller.DailyBonusReady)
            {
                TimeSpan nextBonusTime = Controller.NextBonusTime;
                dailyBonusStringBuilder.Clear();
                // Whole days are folded into the hours, e.g. 1 day, 2 h, 5 min, 9 s gives 26
                // hours, then 5 minutes and 9 seconds.
                dailyBonusStringBuilder.Concat((long)(nextBonusTime.Hours + nextBonusTime.Days * 24), 2);
                dailyBonusStringBuilder.Concat(':');
                dailyBonusStringBuilder.Concat((long)nextBonusTime.Minutes, 2);
                dailyBonusStringBuilder.Concat(':');
                dailyBonusStringBuilder.Concat((long)nextBonusTime.Seconds, 2);
                dailyBonusInactiveModel.Description2 = dailyBonusStringBuilder.ToString();
            }
        }

        private async void RestoreController_Selected(object sender, EventArgs e)
        {
            await Controller.OnRestorePurchasesSelected();
        }

        /// <summary>
        /// Runs the refresh directly on the calling thread, unlike
        /// Controller_ChangedFromBackground.
        /// </summary>
        private void Controller_Changed(object sender, EventArgs args)
        {
            CoinMenuController_PropertyChanged();
        }

        private void Controller_ChangedFromBackground(object sender, EventArgs args)
        {
            // Queues the refresh on the Update dispatcher rather than running it within the
            // PropertyChanged call.
            Dispatcher.BeginInvoke(DispatcherType.Update, new Action(CoinMenuController_PropertyChanged));
        }
    }
}
