/*
 * Drives the coin menu. It lists store products, claims the daily bonus and schedules its
 * reminder, grants social-media bonuses, and shares or redeems referral codes. The constructor
 * registers the product ids with IAPManager, and Load fetches them in a set order. Most status
 * properties read straight from Menu.Repository.Monetization, whose change events are relayed as
 * this controller's own. A social bonus is claimed in two steps: a select handler records a
 * pending product id, and the Activated handler, attached in Load, claims it when the game comes
 * back to the foreground. Message boxes open only when no other box is visible.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Microsoft.Xna.Framework.Input;
using PrinoZa.Entities;
using PrinoZa.Flurry;
using PrinoZa.Repository;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DalviLia.Framework.Social;
using DalviLia.Framework.Store;
using DalviLia.Framework.Threading;
using DalviLia.Framework.Web;

namespace PrinoZa.MenuLayer.Controllers
{
    public class CoinMenuController : MenuController
    {
        public const string TwitterUrl = "https://twitter.com/examplegame";
        public const string FacebookUrl = "http://www.facebook.com/000000000000000";
        public const string DownloadUrl = "http://download.example/get";
        public const string ShareTitle = "Come and play PrinoZa";
        public const string ShareText = "Check out PrinoZa, an awesome music game and play with your favorite songs! Use my referral code to thank me: {0}";

        /// <summary>
        /// Product id of a social bonus waiting to be claimed after the browser closes. It is null
        /// when nothing is pending, and it holds at most one id, so a later selection replaces an
        /// earlier one.
        /// </summary>
        private string toFulfillSocialMedia;

        private List<InAppProduct> inAppProducts;

        /// <summary>
        /// The setter raises a change notification only when a different list instance is assigned.
        /// Sorting or editing the current list in place raises nothing.
        /// </summary>
        public List<InAppProduct> InAppProducts
        {
            get
            {
                return inAppProducts;
            }

            set
            {
                if (inAppProducts != value)
                {
                    inAppProducts = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// With the "doubler" product owned, the configured bonus is doubled. A setting of 50 gives
        /// 100, and without the product it stays 50.
        /// </summary>
        public int DailyBonusAmount
        {
            get
            {
                if (Menu.Repository.Monetization.IsProductPurchased("doubler"))
                    return Menu.Repository.Monetization.Settings.DailyBonus * 2;

                return Menu.Repository.Monetization.Settings.DailyBonus;
            }
        }

        public bool DailyBonusReady
        {
            get { return Menu.Repository.Monetization.DailyBonusReady; }
        }

        public TimeSpan NextBonusTime
        {
            get { return Menu.Repository.Monetization.NextBonusTime; }
        }

        /// <summary>
        /// Set by Load to the fetched "doubler" product. It is null before Load runs, or when the
        /// store returned no product with that id.
        /// </summary>
        public InAppProduct Doubler { get; private set; }

        public bool DoublerPurchased
        {
            get { return Menu.Repository.Monetization.IsProductPurchased("doubler"); }
        }

        public bool FacebookBonusClaimed
        {
            get { return Menu.Repository.Monetization.IsProductPurchased("facebooklike"); }
        }

        public bool TwitterBonusClaimed
        {
            get { return Menu.Repository.Monetization.IsProductPurchased("twitterfollow"); }
        }

        public bool Referred
        {
            get { return Menu.Repository.Monetization.Referred; }
        }

        public CoinMenuController(Menu menu) : base(menu)
        {
            this.Tooltip = "Return every day for free coins!";

            InAppProducts = new List<InAppProduct>();
            
            // Every change in the monetization model is forwarded as a change of this controller.
            // This lets listeners re-read the pass-through properties such as DailyBonusReady,
            // NextBonusTime and the claimed flags.
            Menu.Repository.Monetization.PropertyChanged += (sender, args) => OnPropertyChanged();

            // Durable products are bought once and count as owned afterwards. Consumable coin
            // packs can be bought repeatedly. The string keys are the ids checked elsewhere, such
            // as "doubler" and "fanpack".
            Dictionary<string, InAppProductType> productIds = new Dictionary<string, InAppProductType>
            {
                { "difficulty", InAppProductType.Durable },
                { "doubler", InAppProductType.Durable },
                { "fanpack", InAppProductType.Durable },
                { "coins100", InAppProductType.Consumable },
                { "coins300", InAppProductType.Consumable },
                { "coins500", InAppProductType.Consumable },
                { "coins1000", InAppProductType.Consumable },
            };

            IAPManager.SetProducts(productIds, "PrinoZa");
        }

        /// <summary>
        /// Reports LoadedOnline when the store returned at least one product, and LoadFailed when
        /// the list is empty.
        /// </summary>
        protected override async Task<LoadState> Load(bool online)
        {
            List<InAppProduct> products = await IAPManager.GetProducts();
            // The first sort uses the product's default ordering. The second sort uses
            // ProductComparer to move "fanpack" ahead of the others.
            products.Sort();
            products.Sort(new ProductComparer());
            
            InAppProducts = products;
            Doubler = InAppProducts.FirstOrDefault(product => product.ProductId == "doubler");
            
            // Detaching before attaching keeps a single FulfillSocialMedia subscription when Load
            // runs more than once. Otherwise one activation would claim the bonus through several
            // handlers.
            Menu.ScreenManager.Game.Activated -= FulfillSocialMedia;
            Menu.ScreenManager.Game.Activated += FulfillSocialMedia;

            return products.Count > 0 ? LoadState.LoadedOnline : LoadState.LoadFailed;
        }

        /// <summary>
        /// Treats "fanpack" as smaller than any other product and every other pair as equal. The
        /// only ordering it imposes is putting "fanpack" first.
        /// </summary>
        private class ProductComparer : IComparer<InAppProduct>
        {
            public int Compare(InAppProduct x, InAppProduct y)
            {
                if (x.ProductId == "fanpack")
                    return -1;
                if (y.ProductId == "fanpack")
                    return 1;
                return 0;
            }
        }

        /// <summary>
        /// Does nothing while the bonus is not ready. After a claim it reschedules the reminder,
        /// because NextBonusTime will have moved forward.
        /// </summary>
        public async Task OnDailyBonusSelected()
        {
            if (DailyBonusReady)
            {
                await Menu.Repository.TryFulfillDailyBonus();
                UpdateNotification();
            }
        }

        /// <summary>
        /// Runs when the alarm set by UpdateNotification fires, even if the game is not running. It
        /// posts a notification that opens PrinoZaActivity when tapped.
        /// </summary>
        [BroadcastReceiver]
        public class AlarmReceiver : BroadcastReceiver
        {
            public override void OnReceive(Context context, Intent intent)
            {
                Intent notificationIntent = new Intent(context, typeof(PrinoZaActivity));
                // SingleTop reuses an activity instance already at the top of the stack instead of
                // starting a second one.
                notificationIntent.SetFlags(ActivityFlags.SingleTop);
                PendingIntent pendingIntent = PendingIntent.GetActivity(context, 0, notificationIntent, PendingIntentFlags.UpdateCurrent);

                Notification.Builder builder = new Notification.Builder(context)
                .SetContentTitle("PrinoZa")
                .SetContentText("Your daily bonus is ready!")
                .SetSmallIcon(Resource.Drawable.appicon)
                .SetAutoCancel(true)
                .SetContentIntent(pendingIntent);

                Notification notification = builder.Build();
                var notificationManager = context.GetSystemService(Context.NotificationService) as NotificationManager;
                // Id 0 is fixed, so each new reminder replaces the previous one instead of
                // stacking up.
                notificationManager.Notify(0, notification);
            }
        }

        /// <summary>
        /// Builds the same broadcast PendingIntent (request code 0, AlarmReceiver) each time, so
        /// Cancel removes any alarm scheduled earlier. A new one is then set only if reminders are
        /// enabled and a wait remains. For a NextBonusTime of 2 hours, the first trigger is elapsed
        /// realtime plus 7,200,000 ms, then it repeats about daily. Being inexact, delivery may
        /// drift.
        /// </summary>
        public void UpdateNotification()
        {
            Activity activity = Microsoft.Xna.Framework.Game.Activity;
            Intent alarmIntent = new Intent(activity, typeof(AlarmReceiver));
            PendingIntent pendingIntent = PendingIntent.GetBroadcast(activity, 0, alarmIntent, PendingIntentFlags.UpdateCurrent);
            AlarmManager alarm = (AlarmManager)activity.GetSystemService(Context.AlarmService);
            alarm.Cancel(pendingIntent);

            if (Menu.SettingsMenuController.NotificationEnabled && NextBonusTime > TimeSpan.Zero)
                alarm.SetInexactRepeating(AlarmType.ElapsedRealtime, SystemClock.ElapsedRealtime() + (long)NextBonusTime.TotalMilliseconds, AlarmManager.IntervalDay, pendingIntent);
        }

        public void OnFacebookBonusSelected()
        {
            new FlurryEvent("Facebook opened").Log();
            // Marks the bonus as pending only if it has not been claimed. The page opens either
            // way, so a user who has already claimed it can still visit.
            if (!FacebookBonusClaimed)
                toFulfillSocialMedia = "facebooklike";

            WebBrowser.Show(FacebookUrl);
        }

        public void OnTwitterBonusSelected()
        {
            new FlurryEvent("Twitter opened").Log();
            if (!TwitterBonusClaimed)
                toFulfillSocialMedia = "twitterfollow";

            WebBrowser.Show(TwitterUrl);
        }

        /// <summary>
        /// Clears the pending id before claiming, so a second activation cannot claim the same
        /// bonus again. The claim runs through the Dispatcher rather than inside the event handler.
        /// </summary>
        private void FulfillSocialMedia(object sender, EventArgs e)
        {
            if (toFulfillSocialMedia == null)
                return;
            
            string productId = toFulfillSocialMedia;
            toFulfillSocialMedia = null;
            Dispatcher.RunAsync(new Action(async () => await Menu.Repository.TryFulfillSocialBonus(productId)));
        }

        public async Task OnShareReferralSelected()
        {
            // Returns early while a message box is open, so a second prompt does not stack on top
            // of it.
            if (Modal.MessageBoxController.Visible)
                return;

            if (!await Menu.Repository.GetReferralCode())
            {
                Modal.MessageBoxController.ShowMessageBox("Connection failed", "We couldn't grab your referral code. Please make sure you are connected to the internet.", "Okay");
                return;
            }

            string message = "Invite your friends to play PrinoZa";

            // With an inviter bonus of 50 and a referral count of 10, the text reads "you will get
            // 50 every time a friend enters your referral code (up to 500)". The cap clause is
            // omitted when the count is 0.
            if (Menu.Repository.Monetization.Settings.ReferralInviterBonus > 0)
            {
                message += " and you will get " + Menu.Repository.Monetization.Settings.ReferralInviterBonus + Menu.CoinCharacter + " every time a friend enters your referral code";
                if (Menu.Repository.Monetization.Settings.ReferralCount > 0)
                    message += " (up to " + (Menu.Repository.Monetization.Settings.ReferralCount * Menu.Repository.Monetization.Settings.ReferralInviterBonus) + Menu.CoinCharacter + ")";
            }

            message += "!\r\n";

            if (Menu.Repository.Monetization.Settings.ReferralInvitedBonus > 0)
                message += "They will also get a " + Menu.Repository.Monetization.Settings.ReferralInvitedBonus + Menu.CoinCharacter + " bonus.\r\n";

            message += "\r\n";

            message += "Your referral code is: " + Menu.Repository.Monetization.ReferralCode;

            // The result is the index of the tapped button: 0 is Email, 1 is Share, and 2 is
            // Cancel. Cancel and a null result fall through the switch and do nothing.
            int? selected = await Modal.MessageBoxController.ShowMessageBox("Invite friends", message, "Email", "Share", "Cancel");

            switch (selected)
            {
                case 0:
                    EmailCompose.Show(null, null, null, ShareTitle, string.Format(ShareText, Menu.Repository.Monetization.ReferralCode) + "\r\n" + DownloadUrl);
                    break;
                case 1:
                    new Share
                    {
                        Title = ShareTitle,
                        Message = string.Format(ShareText, Menu.Repository.Monetization.ReferralCode),
                        LinkUri = new Uri(DownloadUrl),
                    }.Show();
                    break;
            }

            FlurryEvent evt = new FlurryEvent("Referral share");
            evt.AddParameter("Code", Menu.Repository.Monetization.ReferralCode);
            // A null result is logged as -1.
            evt.AddParameter("Result", (selected ?? -1).ToString());
            evt.Log();
        }

        public async Task OnEnterReferralSelected()
        {
            // Only one referral code can be entered per player. Later attempts just show a notice.
            if (Referred)
            {
                if (!Modal.MessageBoxController.Visible)
                    Modal.MessageBoxController.ShowMessageBox("Already entered", "You have already entered a referral code. Invite your friends and get more" + Menu.CoinCharacter + "!", "Okay");
            }
            else if (!KeyboardInput.IsVisible)
            {
                string referral = await KeyboardInput.Show("Enter referral code", "Please enter the referral code you received", string.Empty, false);

                // Empty or whitespace-only input is silently ignored, with no request and no
                // analytics event.
                if (!string.IsNullOrWhiteSpace(referral))
                {
                    try
                    {
                        // A false result is treated as a connection failure. An invalid code
                        // arrives as an ArgumentException, whose message is shown to the user and
                        // logged.
                        bool result = await Menu.Repository.EnterReferralCode(referral);

                        if (result)
                        {
                            string message = "We have activated the referral code.";
                            if (Menu.Repository.Monetization.Settings.ReferralInvitedBonus > 0)
                                message += " You just got " + Menu.Repository.Monetization.Settings.ReferralInvitedBonus + Menu.CoinCharacter + "!";

                            if (!Modal.MessageBoxController.Visible)
                                Modal.MessageBoxController.ShowMessageBox("Referral code activated", message, "Awesome!");

                            FlurryEvent evt = new FlurryEvent("Referral entered");
                            evt.AddParameter("Code", referral);
                            evt.AddParameter("Result", "Success");
                            evt.Log();
                        }
                        else
                        {
                            if (!Modal.MessageBoxController.Visible)
                                Modal.MessageBoxController.ShowMessageBox("Connection failed", "We couldn't activate your referral code. Please make sure you are connected to the internet.", "Okay");

                            FlurryEvent evt = new FlurryEvent("Referral entered");
                            evt.AddParameter("Code", referral);
                            evt.AddParameter("Result", "Connection failed");
                            evt.Log();
                        }
                    }
                    catch (ArgumentException e)
                    {
                        if (!Modal.MessageBoxController.Visible)
                            Modal.MessageBoxController.ShowMessageBox("Invalid referral code", e.Message, "Okay");

                        FlurryEvent evt = new FlurryEvent("Referral entered");
                        evt.AddParameter("Code", referral);
                        evt.AddParameter("Result", "Invalid: " + e.Message);
                        evt.Log();
                    }
                }
            }
        }

        public async Task OnProductSelected(InAppProduct product)
        {
            // Products that are already recorded as purchased are ignored.
            if (product != null && !Menu.Repository.Monetization.IsProductPurchased(product.ProductId))
            {
                bool purchased;

                try
                {
                    purchased = await Menu.Repository.Monetization.BuyProduct(product);

                    if (purchased && !Modal.MessageBoxController.Visible)
                        await Modal.MessageBoxController.ShowMessageBox("Purchase complete", "Thank you for supporting PrinoZa! We hope the game brings you much joy.", "You're welcome");
                }
                catch (OutOfDateException)
                {
                    // Counted as purchased for analytics, and the menu is told an app update is
                    // required.
                    purchased = true;
                    Menu.OnUpdateRequired();
                }
                catch (FulfillmentFailedException)
                {
                    // The purchase itself succeeded and was saved locally. Only the server step
                    // failed, so the user is told to use Restore Purchases later.
                    purchased = true;
                    if (!Modal.MessageBoxController.Visible)
                        Modal.MessageBoxController.ShowMessageBox("Purchase complete", "Your purchase has been completed and saved, but the server could not be reached.\r\n\r\n" +
                            "Please try again by using \"Restore Purchases\" at a later time.", "Okay");
                }

                FlurryEvent evt = new FlurryEvent("Buy product");
                evt.AddParameter("Product ID", product.ProductId);
                evt.AddParameter("Purchased", purchased ? "True" : "False");
                evt.Log();
            }
        }

        public async Task OnRestorePurchasesSelected()
        {
            try
            {
                // Returns the number of restored purchases. A count of 0 shows "No purchases have
                // been restored" instead of "0 purchases have been restored".
                int restored = await Menu.Repository.Monetization.RestorePurchases();

                if (!Modal.MessageBoxController.Visible)
                    await Modal.MessageBoxController.ShowMessageBox("Purchases restored", restored == 0 ? "No purchases have been restored" : restored + " purchases have been restored", "Okay");
            }
            catch (ConnectionFailedException)
            {
                if (!Modal.MessageBoxController.Visible)
                    Modal.MessageBoxController.ShowMessageBox("Connection failed", "Please check your internet connection and try again", "Okay");
            }
            catch (NoPurchasesException)
            {
                if (!Modal.MessageBoxController.Visible)
                    Modal.MessageBoxController.ShowMessageBox("No purchases found", "No purchases have been found.\r\nIf you reinstalled PrinoZa and had other purchases please contact us and tell us your old username.", "Okay");
            }
        }
    }
}
