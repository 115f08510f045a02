/*
 * Backs the profile screen: it exposes the user's name, coin balance and Facebook link state from
 * the menu repository, keeps lists of local and online sheet descriptions, and handles the
 * screen's selections. Changes to user or monetization data are passed on as this controller's own
 * change notifications, while a sheet repository change empties both lists and calls Invalidate.
 * Renaming first checks in with the server and then takes a nickname from the on-screen keyboard.
 * Facebook login gets a token from the Facebook client, and when the profile belongs to another
 * user it asks whether to switch to that user or overwrite it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using PrinoZa.Entities;
using Microsoft.Xna.Framework.Input;
using PrinoZa.WebServices;


namespace PrinoZa.MenuLayer.Controllers
{
    public class ProfileMenuController : MenuController
    {
        #region public properties

        /// <summary>
        /// Read through to the repository on each access, so nothing is cached here; the
        /// PropertyChanged handlers in the constructor prompt views to read these again.
        /// </summary>
        public string Name => Menu.Repository.User.Name;

        public int Coins => Menu.Repository.Monetization.Coins;

        public bool FacebookConnected => Menu.Repository.User.FacebookConnected;

        /// <summary>
        /// Load fills this through an AddRange callback. The setter is private because
        /// OrderLocalSheets replaces the list with a sorted copy.
        /// </summary>
        public List<SheetDescription> LocalSheetDescriptions { get; private set; }

        public List<SheetDescription> OnlineSheetDescriptions { get; private set; }

        #endregion

        public ProfileMenuController(Menu menu) : base(menu)
        {
            LocalSheetDescriptions = new List<SheetDescription>();
            OnlineSheetDescriptions = new List<SheetDescription>();

            // Any property change on user or monetization data raises this controller's
            // OnPropertyChanged with no arguments, so Name, Coins and FacebookConnected are
            // signalled together.
            Menu.Repository.User.PropertyChanged += (sender, args) => OnPropertyChanged();
            Menu.Repository.Monetization.PropertyChanged += (sender, args) => OnPropertyChanged();

            // A sheet repository change drops both lists rather than updating them in place.
            Menu.Repository.SheetRepository.PropertyChanged += (sender, args) =>
            {
                Clear();
            };
        }

        private void Clear()
        {
            LocalSheetDescriptions.Clear();
            OnlineSheetDescriptions.Clear();

            Invalidate();
        }


        protected override async Task<LoadState> Load(bool online)
        {
            // Cleared first so a repeated load does not append duplicates, since results are added
            // through AddRange on these same lists.
            LocalSheetDescriptions.Clear();
            OnlineSheetDescriptions.Clear();


            // The two AddRange method groups go to the repository as callbacks, one per list, and
            // online is passed through unchanged.
            bool facebookConnectFailed = await Menu.Repository.GetDownloadedSheetDescriptions(online, LocalSheetDescriptions.AddRange, OnlineSheetDescriptions.AddRange);

            return facebookConnectFailed ? LoadState.LoadedOnline : LoadState.LoadFailed;
        }

        public void OrderLocalSheets()
        {
            // Sorts into a new list with the most recent LastPlayed first, so any holder of the
            // old list keeps the previous order; the notification lets views pick up the new
            // instance.
            LocalSheetDescriptions = LocalSheetDescriptions.OrderByDescending(sheet => sheet.LastPlayed).ToList();
            OnPropertyChanged();
        }

        public async Task OnNameSelected()
        {
            // The check-in must succeed before the keyboard opens; on failure a timed message is
            // shown and the method returns.
            Modal.LoadingScreenController.Show("Connecting...");

            bool displayed = await Menu.Repository.CheckIn();

            Modal.LoadingScreenController.Hide();

            if (!displayed)
            {
                Modal.LoadingScreenController.ShowTimed("Connection failed");
                return;
            }


            Modal.LoadingScreenController.Hide();

            // Prevents a second keyboard from opening while one is already on screen; the current
            // name is offered as the default text.
            if (!KeyboardInput.IsVisible)
            {
                string newName = await KeyboardInput.Show("Set your nickname", "Make sure it's between 4 and 20 characters and avoid profanity", Menu.User.Name, false);

                if (!string.IsNullOrWhiteSpace(newName))
                {
                    // Only spaces are trimmed, not tabs or newlines, so "  Ana " becomes "Ana".
                    // The 4 to 20 character rule in the prompt is not checked here.
                    newName = newName.Trim(' ');

                    try
                    {
                        await Menu.Repository.ChangeName(newName);

                        // Reload runs only after a successful rename and is skipped when
                        // ChangeName throws.
                        await AssertLoaded(false);
                    }
                    catch (UsernameTakenException)
                    {
                        // Each error dialog appears only if no message box is already visible, so
                        // an overlapping error is dropped, not queued.
                        if (!Modal.MessageBoxController.Visible)
                            Modal.MessageBoxController.ShowMessageBox("Name taken", "If this was your nickname earlier and you have connected it with Facebook, you can restore it from the Profile menu.", "Okay");
                    }
                    catch (ArgumentException arg)
                    {
                        // An ArgumentException with an empty message falls back to a generic text;
                        // otherwise its own message is shown.
                        if (!Modal.MessageBoxController.Visible)
                            Modal.MessageBoxController.ShowMessageBox("Invalid name", string.IsNullOrEmpty(arg.Message) ? "The name you picked is not valid" : arg.Message, "Okay");
                    }
                }
            }
        }

        public void OnCoinsSelected()
        {
            Menu.CoinMenuScreen.Navigate();
        }

        public async Task OnSheetSelected(SheetDescription sheetDescription)
        {
            await Menu.MusicPickerMenuController.PickSong(sheetDescription);
        }

        public void OnSheetDetailsSelected(SheetDescription sheetDescription)
        {
            Menu.SheetDetailsMenuController.SheetDescription = sheetDescription;
            Menu.SheetDetailsMenuScreen.Navigate();
        }

        public async Task OnFacebookLoginSelected()
        {
            // An already-linked user only sees an information box, and no login is attempted.
            if (FacebookConnected)
            {
                if(!Modal.MessageBoxController.Visible)
                    Modal.MessageBoxController.ShowMessageBox("Facebook connected", "You account is now safe.\r\n\r\nIf you reinstall PrinoZa, you can reconnect to Facebook and get back your your user, including coins, sheets and purchases. You can also use the same user on other devices by connecting to Facebook on those devices.", "Okay");
                return;
            }

            try
            {
                // Any exception from the token request or from FacebookLogin, including during the
                // restore dialogs, lands in the catch below and produces one generic failure
                // message.
                string token = await Menu.FacebookClient.LoginAsync("public_profile", "user_friends", "email");

                await FacebookLogin(token);

                Logger.WriteLine("Facebook login success");
            }
            catch(Exception)
            {
                Logger.WriteLine("Facebook login failed");

                if (!Modal.MessageBoxController.Visible)
                    Modal.MessageBoxController.ShowMessageBox("Facebook connect", "We coould not connect to your Facebook account. Please try again later.", "Okay");
            }
        }

        private async Task FacebookLogin(string token, bool force = false)
        {
            // A null response ends the method without any dialog.
            FacebookLoginResponse response = await Menu.Repository.FacebookLogin(token, force);

            if (response !=  null)
            {
                // Matching ids mean the profile maps to the current user, so only the local flag
                // is set before the confirmation.
                if(response.UserId == Menu.User.Id)
                {
                    Menu.User.FacebookConnected = true;

                    if(!Modal.MessageBoxController.Visible)
                        await Modal.MessageBoxController.ShowMessageBox("Facebook connected","Your PrinoZa user is now connected to your Facebook profile.\r\n\r\nIf you want to use this user (including coins, sheets and purchases) on any other devices, just connect your Facebook profile on that device and restore your user.","Sweet!");
                }
                else if (!force && !Modal.MessageBoxController.Visible)
                {
                    // Result 0 switches users and 1 calls this method again with force true; any
                    // other value, including null, changes nothing. On the forced pass a
                    // mismatching id shows no prompt, because this branch requires force to be
                    // false.
                    int? result = await Modal.MessageBoxController.ShowMessageBox("Restore user", $"Your Facebook profile already has a PrinoZa user associated with it. Do you want to switch to that user or overwrite that user with your current?\r\n\r\n" +
                        $"Facebook user: {response.Nickname} with {response.Coins}{Menu.CoinCharacter}\r\n" +
                        $"Current user: {Menu.User.Name} with {Menu.Repository.Monetization.Coins}{Menu.CoinCharacter}\r\n",
                        "Facebook",
                        "Current",
                        "Cancel");

                    if (result == 0)
                    {
                        // Switching adopts the Facebook user's id and checks in to download that
                        // user. Save runs whether or not the check-in succeeds, so the new id is
                        // stored even when the download fails.
                        Menu.User.Id = response.UserId;

                        Modal.LoadingScreenController.Show("Downloading user...");

                        bool success = await Menu.Repository.CheckIn();

                        Menu.User.Save();

                        // Keeps the loading screen up a little longer before it is hidden and the
                        // result dialog is shown.
                        await Task.Delay(350);

                        Modal.LoadingScreenController.Hide();

                        if (success)
                            await Modal.MessageBoxController.ShowMessageBox("User restored",$"Your PrinoZa user has been restored. You are now known as \"{Menu.User.UserName}\".\r\n\r\nIf you want to use this user (including coins, sheets and purchases) on any other devices, just connect your Facebook profile on that device and restore your user.", "Awesome");
                        else
                            await Modal.MessageBoxController.ShowMessageBox("Connection failed", "Your PrinoZa user could not be downloaded. Please try again later.", "Okay");
                    }
                    else if (result == 1)
                        await FacebookLogin(token, true);
                }
            }
        }
    }
}
