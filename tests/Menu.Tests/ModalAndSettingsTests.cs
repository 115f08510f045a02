/*
 * Tests the settings screen, the message box and the loading screen of the shared game. The
 * settings test saves and loads the notification switch, clears the cache and reads the feedback
 * mail from the last started intent. The other two tests read the private button list and progress
 * box by reflection, then drive the screens directly. Each test ends settled, with no modal open,
 * for the tests that follow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using DalviLia.Framework.Forms;
using PrinoZa.Grid.Views;
using PrinoZa.ModalLayer.Screens;
using Xunit;

namespace Menu.Tests
{
    /// <summary>Settings, the message box and the loading screen.</summary>
    [Collection("Menu")]
    public class ModalAndSettingsTests
    {
        private readonly MenuFixture fixture;

        public ModalAndSettingsTests(MenuFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void SettingsAreSavedAndLoadedAndTheCacheClearedAndTheContactMailCarriesTheLog()
        {
            var menu = fixture.Menu;
            var controller = menu.SettingsMenuController;
            fixture.Show(menu.SettingsMenuScreen);
            fixture.Settle();

            // Notifications off: saved, the daily bonus reminder cancelled; loaded back after a change.
            controller.NotificationEnabled = true;
            controller.NotificationEnabled = false;
            Assert.Empty(Android.App.AlarmManager.Instance.Alarms);
            controller.SaveSettings();
            // The switch is changed after the save, so LoadSettings has to restore the saved off
            // state.
            controller.NotificationEnabled = true;
            Assert.True(controller.LoadSettings());
            Assert.False(controller.NotificationEnabled);
            // Turned back on and saved, so later tests start with notifications enabled.
            controller.NotificationEnabled = true;
            controller.SaveSettings();

            // Clearing the cache tells so and empties it.
            controller.OnCacheClearSelected();
            Assert.Equal("Cache cleared", fixture.PrinoZa.Modal.LoadingScreenController.Text);
            fixture.Settle();
            // Settle waits until the timed message is gone before the size is read.
            Assert.Equal(0f, controller.CacheSize);

            // The feedback mail carries the user id and the log.
            global::PrinoZa.Logger.WriteLine("settings test marker");
            int started = fixture.Started().Count;
            controller.OnContactUsSelected();
            fixture.RunUntil(() => fixture.Started().Count > started);
            // The chooser, with the mail intent in its extras.
            string body = fixture.Started().Last().ToString();
            Assert.Contains("UserID: " + menu.User.Id, body);
            Assert.Contains("settings test marker", body);
        }

        [Fact]
        public void MessageBoxAnswersWithTheTappedButtonOrNothingOnBack()
        {
            var modal = fixture.PrinoZa.Modal;
            fixture.Settle();
            // The screen reuses one list of buttons and hides the ones a box does not use.
            var buttons = (List<ButtonItem>)typeof(MessageBoxScreen).GetField("buttons", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(modal.MessageBoxScreen);

            var result = modal.MessageBoxController.ShowMessageBox("Title", "Which one?", "One", "Two", "Three");
            fixture.RunUntil(() => modal.MessageLayer.Current == modal.MessageBoxScreen && modal.MessageLayer.Next == null);
            Assert.Equal(new[] { "One", "Two", "Three" }, buttons.Select(b => b.Label));
            Assert.All(buttons, b => Assert.True(b.Visible));
            // TapOnTop is needed here, because Tap would first wait for the message layer to
            // empty.
            fixture.TapOnTop(buttons[1]);
            Assert.Equal(1, fixture.Wait(result));

            // Back hides the box without an answer.
            result = modal.MessageBoxController.ShowMessageBox("Title", "Back?", "Okay");
            fixture.RunUntil(() => modal.MessageLayer.Current == modal.MessageBoxScreen && modal.MessageLayer.Next == null);
            // With one label, the second button of the reused list is hidden.
            Assert.False(buttons[1].Visible);
            // Back is raised by reflection, the way the back key would raise it.
            typeof(Screen).GetMethod("RaiseBackPressedEvent", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(modal.MessageBoxScreen, null);
            Assert.Null(fixture.Wait(result));
            fixture.Settle();
        }

        [Fact]
        public void LoadingScreenShowsProgressAndATimedMessageDoesNotHideALaterOne()
        {
            var modal = fixture.PrinoZa.Modal;
            var controller = modal.LoadingScreenController;
            fixture.Settle();
            var progress = (StringBox)typeof(PrinoZa.ModalLayer.Screens.LoadingScreen).GetField("progressBox", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(modal.LoadingScreen);

            controller.Show("Working...");
            // A progress of 42 is shown as "42%" once a few frames have drawn it.
            controller.Progress = 42;
            fixture.RunUntil(() => modal.LoadingLayer.Current == modal.LoadingScreen);
            fixture.RunFor(50);
            Assert.Equal("42%", progress.String.ToString());

            // A timed message, then a lasting one before the timed one's time is up.
            controller.ShowTimed("Done");
            fixture.RunFor(500);
            controller.Show("Next step...");
            fixture.RunFor(1500);
            Assert.True(controller.Visible);
            Assert.Equal(modal.LoadingScreen, modal.LoadingLayer.Current);

            controller.Hide();
            fixture.Settle();
        }
    }
}
