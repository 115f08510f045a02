/*
 * Drives the main menu. It keeps the tooltip greeting in step with the user, navigates to each
 * submenu screen on selection and logs an analytics event naming the item. On first arrival it
 * runs a one-time chain of prompts. It offers the tutorial if that is unfinished, otherwise
 * Facebook connection if that was neither asked nor done, and otherwise loads settings.
 */
namespace PrinoZa.MenuLayer.Controllers
{
    using System;
    using System.Threading.Tasks;
    using Microsoft.Xna.Framework;
    using global::PrinoZa.Entities;
    using global::PrinoZa.Flurry;
    using global::PrinoZa.Matchmaker;
    using global::PrinoZa.Repository;

    public class MainMenuController : MenuController
    {
        /// <summary>
        /// Set once the first-arrival prompts begin and never reset, so they run at most once per
        /// controller instance.
        /// </summary>
        private bool launched;

        public MainMenuController(Menu menu)
            : base(menu)
        {
            // Called directly so the tooltip is set before any name change fires the event.
            this.User_NameChanged(this, System.EventArgs.Empty);
            this.Menu.User.NameChanged += this.User_NameChanged;
        }

        void User_NameChanged(object sender, System.EventArgs e)
        {
            // An AgreementAccepted value of 0 is treated as a new user, and the greeting omits the
            // name.
            if (this.Menu.User.AgreementAccepted == 0)
            {
                this.Tooltip = "Welcome to PrinoZa! Ready to play?";
            }
            else
            {
                this.Tooltip = "Welcome back " + this.Menu.User.UserName + "!";
            }
        }

        /// <summary>
        /// Each selection handler navigates first and then logs the shared event name, with the
        /// "Item" parameter telling the entries apart.
        /// </summary>
        public void OnExporeSelected()
        {
            this.Menu.ExploreMenuScreen.Navigate();
            var flurryEvent = new FlurryEvent("Main Menu Item Opened");
            flurryEvent.AddParameter("Item", "Explore");
            flurryEvent.Log();
        }

        public void OnCreateSelected()
        {
            this.Menu.CreateMenuScreen.Navigate();
            var flurryEvent = new FlurryEvent("Main Menu Item Opened");
            flurryEvent.AddParameter("Item", "Create");
            flurryEvent.Log();
        }

        public void OnPlaySelected()
        {
            this.Menu.SongMenuScreen.Navigate();
            var flurryEvent = new FlurryEvent("Main Menu Item Opened");
            flurryEvent.AddParameter("Item", "Play");
            flurryEvent.Log();
        }

        public void OnProfileSelected()
        {
            this.Menu.ProfileMenuScreen.Navigate();
            var flurryEvent = new FlurryEvent("Main Menu Item Opened");
            flurryEvent.AddParameter("Item", "Profile");
            flurryEvent.Log();
        }

        public void OnSettingsSelected()
        {
            this.Menu.SettingsMenuScreen.Navigate();
            var flurryEvent = new FlurryEvent("Main Menu Item Opened");
            flurryEvent.AddParameter("Item", "Settings");
            flurryEvent.Log();
        }

        public async Task OnNavigatedTo()
        {
            if (this.launched)
            {
                return;
            }
            // Returns before launched is set, so a later navigation retries the prompts instead of
            // stacking a second message box.
            if (this.Modal.MessageBoxController.Visible)
            {
                return;
            }
            this.launched = true;

            if (!this.Menu.User.PlayTutorialCompleted)
            {
                // The result is the index of the pressed button, so 0 means "Yes".
                var result = await this.Modal.MessageBoxController.ShowMessageBox("Tutorial", "Would you like to play the tutorial?", new[] { "Yes", "No" });
                if (result == 0)
                {
                    // Starts the first tutorial in the list. PlayTutorialCompleted is not set
                    // here.
                    await this.Menu.SongMenuController.OnTutorialSelected(this.Menu.SongMenuController.Tutorials[0]);
                }
                else
                {
                    // Declining is stored on the user, so later instances skip the tutorial offer
                    // and reach the Facebook branch.
                    this.Menu.User.PlayTutorialCompleted = true;
                }
            }
            else
            {
                if (!this.Menu.User.FacebookConnectAsked && !this.Menu.User.FacebookConnected)
                {
                    var result = await this.Modal.MessageBoxController.ShowMessageBox("Preserve user?", "You can preserve this user if you reinstall the game by connecting PrinoZa with Facebook. It also allows you to use your user on multiple devices.\r\nWould you like to connect now?", new[] { "Yes", "No" });
                    if (result == 0)
                    {
                        await this.Menu.ProfileMenuController.OnFacebookLoginSelected();
                    }
                    else
                    {
                        // Only declining records the question as asked. On "Yes" this method
                        // leaves the flag unset.
                        this.Menu.User.FacebookConnectAsked = true;
                    }
                }
                else
                {
                    // Passes false as the online flag.
                    await this.Menu.SettingsMenuController.AssertLoaded(false);
                }
            }
        }

        /// <summary>
        /// There is nothing to fetch, so this always reports LoadedOnline and ignores the online
        /// flag.
        /// </summary>
        protected override async Task<LoadState> Load(bool online)
        {
            return LoadState.LoadedOnline;
        }
    }
}
