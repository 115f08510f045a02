/*
 * Keeps the settings menu's state: two user toggles that persist to local storage, a cache size
 * read from the song repository, and a sorted list of messages of the day. The game's Activated
 * event reloads the toggles, falling back to defaults that are saved at once, and Deactivated
 * writes them back. Load fetches the messages and opens the newest one if the user has not seen
 * it. Any property change, including ones re-raised from song repository events, also refreshes
 * the coin menu's notification. The button handlers log analytics events and open the cache,
 * message, email, website and music library actions.
 */
#region Using Statements
using Microsoft.Xna.Framework.Media;
using PrinoZa.Entities;
using PrinoZa.Flurry;
using PrinoZa.Save;
using PrinoZa.WebServices;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using DalviLia.Framework;
using DalviLia.Framework.Devices;
using DalviLia.Framework.Info;
using DalviLia.Framework.IO;
using DalviLia.Framework.Storage;
using DalviLia.Framework.Web;
#endregion

namespace PrinoZa.MenuLayer.Controllers
{
    public class SettingsMenuController : MenuController
    {
        #region Constants

        /// <summary>The file name</summary>
        private const string FileName = "settings.sad";
        /// <summary>The feedback email</summary>
        private const string Email = "feedback@productsite.example";
        /// <summary>The product website</summary>
        private const string Website = "http://www.productsite.example";

        #endregion

        #region Fields

        /// <summary>Whether the accelerometer is enabled</summary>
        private bool accelerometerEnabled;
        /// <summary>Whether notifications are enabled</summary>
        private bool notificationEnabled;

        /// <summary>
        /// Set by Load after sorting, and Load treats element 0 as the newest message.
        /// </summary>
        private List<MessageOfTheDay> messages;

        #endregion

        #region Properties

        public bool AccelerometerEnabled
        {
            get { return accelerometerEnabled; }
            set
            {
                // The equality check keeps PropertyChanged, and with it the coin menu notification
                // refresh hooked in the constructor, from firing when the value does not change.
                if (accelerometerEnabled != value)
                {
                    accelerometerEnabled = value;
                    OnPropertyChanged();
                }
            }
        }

        public bool NotificationEnabled
        {
            get { return notificationEnabled; }
            set
            {
                if (notificationEnabled != value)
                {
                    notificationEnabled = value;
                    OnPropertyChanged();
                }
            }
        }
        public float CacheSize
        {
            // Divides the repository's cache size by 1,000,000, so 2,500,000 becomes 2.5.
            get { return Menu.Repository.SongRepository.GetCacheSize() / 1000000f; }
        }

        public List<MessageOfTheDay> Messages
        {
            get { return messages; }
            set
            {
                if (messages != value)
                {
                    messages = value;
                    OnPropertyChanged();
                }
            }
        }

        #endregion

        #region Constructor

        public SettingsMenuController(Menu menu)
            : base(menu)
        {
            // Song repository changes are re-raised as this controller's own PropertyChanged, so
            // CacheSize is read again after the cache changes.
            Menu.Repository.SongRepository.PropertyChanged += (sender, args) => OnPropertyChanged();
            Menu.Repository.SongRepository.CacheSizeChanged += (sender, args) => OnPropertyChanged();
            Menu.ScreenManager.Game.Activated += Game_Activated;
            Menu.ScreenManager.Game.Deactivated += Game_Deactivated;
            // Every PropertyChanged raised by this controller, whether from a toggle, Messages or
            // a forwarded repository event, runs UpdateNotification.
            PropertyChanged += (sender, args) => Menu.CoinMenuController.UpdateNotification();
        }

        private void Game_Activated(object sender, EventArgs e)
        {
            // If the file is missing or unreadable, New writes defaults, so the next activation
            // finds a file.
            if (!LoadSettings())
                New();
        }
        private void Game_Deactivated(object sender, EventArgs e)
        {
            SaveSettings();
        }

        #endregion

        #region Methods

        #region Base

        protected override async Task<LoadState> Load(bool online)
        {
            // A null result counts as a failed load, but an empty list still returns LoadedOnline.
            List<MessageOfTheDay> messages = await Menu.Repository.GetMessages();

            if (messages == null)
                return LoadState.LoadFailed;

            messages.Sort();
            Messages = messages;

            if (messages.Count > 0)
            {
                Logger.WriteLine("Newest message: " + messages[0].Date + ", last read message: " + Menu.User.MessageReadTime);
                // The newest message opens only if it is more than one minute later than the last
                // read time. For example, a message at 10:05 against a read time of 10:03 is 2
                // minutes apart, so it opens. The read time is updated first so the same message
                // is not shown again.
                if ((messages[0].Date - Menu.User.MessageReadTime).TotalMinutes > 1)
                {
                    Menu.User.MessageReadTime = messages[0].Date;
                    Modal.MessageMenuController.Message = messages[0];
                    Modal.MessageMenuScreen.Navigate();
                }
            }

            return LoadState.LoadedOnline;
        }

        #endregion

        #region Buttons

        public void OnCacheClearSelected()
        {
            // The timed notice is shown before the cache is deleted.
            Modal.LoadingScreenController.ShowTimed("Cache cleared");
            Menu.Repository.SongRepository.DeleteCache();
        }

        public void OnMessageSelected(MessageOfTheDay message)
        {
            FlurryEvent flurryEvent = new FlurryEvent("Message opened");
            flurryEvent.AddParameter("Title", message.Title);
            flurryEvent.Log();

            Modal.MessageMenuController.Message = message;
            Modal.MessageMenuScreen.Navigate();
        }

        public void OnContactUsSelected()
        {
            new FlurryEvent("Contact us opened").Log();
            // The body starts with two blank lines for the user's text, followed by the user ID,
            // app version, device and the current log.
            EmailCompose.Show(Email, null, null, "PrinoZa Feedback", "\r\n\r\nUserID: " + Menu.User.Id + "\r\nSent using " + ApplicationData.Version + " using " + DeviceInfo.Device + "\r\n\r\n" + Logger.GetLog());
        }
        public void OnWebsiteSelected()
        {
            new FlurryEvent("Website opened").Log();
            WebBrowser.Show(Website);
        }

        #region Accelerometer

        public bool CheckAccelerometerRequirements(bool silent = false)
        {
            if (!Menu.ScreenManager.DeviceManager.Accelerometer.IsAvailable)
            {
                // With silent set, or when a message box is already visible, no box is shown, but
                // false is still returned.
                if (!silent && !Modal.MessageBoxController.Visible)
                {
                    Modal.MessageBoxController.ShowMessageBox("No accelerometer", "Your device is not equipped with an accelerometer. You can still catch drums like other notes.", new[] { "Okay" });
                }
                return false;
            }
            return true;
        }

        #endregion

        #region Music Library

        public async Task OnReloadMusicLibrarySelected()
        {
            // The MediaLibrary is created and disposed around the reload but is not used directly
            // here.
            using (MediaLibrary mediaLibrary = new MediaLibrary())
                await Menu.Repository.SongRepository.ReloadLocal();
            // The music picker is told to refresh after the local songs are reloaded.
            Menu.MusicPickerMenuController.OnSongDownloaded();
        }

        #endregion

        #region Save/Load

        public void New()
        {
            // The accelerometer defaults to on only for phones that report one.
            AccelerometerEnabled = Menu.ScreenManager.DeviceManager.Accelerometer.IsAvailable && DeviceInfo.Type == DeviceType.Phone;
            NotificationEnabled = true;
            SaveSettings();
        }

        public bool LoadSettings()
        {
            try
            {
                SettingsBox box;
                using (Stream stream = Storage.GetStorage(StorageType.Local).OpenFile(FileName))
                    box = Box.ReadBox(stream) as SettingsBox;

                // The silent check turns a saved accelerometer setting off on devices without one,
                // without showing a popup.
                AccelerometerEnabled = box.Accelerometer && CheckAccelerometerRequirements(true);
                NotificationEnabled = box.Notification;
                return true;
            }
            catch
            {
                // Any failure while opening, reading or applying the file returns false, and
                // Game_Activated then resets the settings through New.
                return false;
            }
        }

        public void SaveSettings()
        {
            // Both toggles are copied into a fresh box, so the file always holds the current
            // values of each.
            SettingsBox box = new SettingsBox();
            box.Accelerometer = AccelerometerEnabled;
            box.Notification = NotificationEnabled;
            using (Stream stream = Storage.GetStorage(StorageType.Local).CreateFile(FileName))
                box.WriteBox(stream);
        }

        #endregion

        #endregion

        #endregion
    }
}
