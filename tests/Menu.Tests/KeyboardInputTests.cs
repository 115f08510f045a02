/*
 * Tests the screens that read text from the keyboard dialog. Each test types its text before it
 * calls the controller method that opens the dialog. It then waits on the returned task, answering
 * any message box on the way, and checks the result both in the menu and in the server's state.
 * Any read or write of the server's state takes its lock.
 */
using System;
using System.Linq;
using PrinoZa.Entities;
using PrinoZa.Grid;
using PrinoZa.Grid.Models;
using Xunit;

namespace Menu.Tests
{
    /// <summary>The jobs that ask the user for text in the OS's keyboard dialog: the nickname, a referral code, a song search.</summary>
    [Collection("Menu")]
    public class KeyboardInputTests
    {
        private readonly MenuFixture fixture;

        public KeyboardInputTests(MenuFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// A new user on the server, with a fresh id on each call, so no two tests share one.
        /// </summary>
        private global::PrinoZa.Server.UserRecord OtherUser()
        {
            lock (fixture.Server.State.Lock)
                return fixture.Server.State.GetOrCreateUser(Guid.NewGuid());
        }

        [Fact]
        public void NewNicknameIsSentToTheServerAndShownWithTheSpacesAroundItTrimmed()
        {
            var menu = fixture.Menu;
            fixture.Show(menu.ProfileMenuScreen);
            // The load the screen starts is joined, so it ends within the test.
            fixture.Wait(menu.ProfileMenuController.AssertLoaded(), 30000);
            fixture.Settle();

            global::PrinoZa.KeyboardInput.Type("  Renamed Nick ");
            fixture.Wait(menu.ProfileMenuController.OnNameSelected(), 30000);
            fixture.Settle();

            // The server stores the name with its spaces trimmed.
            lock (fixture.Server.State.Lock)
                Assert.Equal("Renamed Nick", fixture.Server.State.Users[menu.User.Id].Name);
            // The screen's name item is a private field and is read by reflection to see the text
            // on screen.
            var nameModel = (ThreeLineItemModel)typeof(PrinoZa.MenuLayer.Screens.ProfileMenuScreen).GetField("nameModel", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(menu.ProfileMenuScreen);
            fixture.RunUntil(() => nameModel.Description1 == "Renamed Nick");
            // The profile reloads after the change.
            fixture.Wait(menu.ProfileMenuController.AssertLoaded(), 30000);
        }

        [Fact]
        public void NicknameOfAnotherUserIsTakenAndKeepsTheOldName()
        {
            var menu = fixture.Menu;
            fixture.Show(menu.ProfileMenuScreen);
            fixture.Wait(menu.ProfileMenuController.AssertLoaded(), 30000);
            fixture.Settle();
            string name = menu.User.Name;
            var other = OtherUser();
            lock (fixture.Server.State.Lock)
                other.Name = "Taken Nick";

            // Lower case against the stored "Taken Nick": the server still finds the name taken.
            global::PrinoZa.KeyboardInput.Type("taken nick");
            // The task is not awaited yet: the message box has to be answered first. Answer waits
            // for it, presses button 0 and returns its title.
            var change = menu.ProfileMenuController.OnNameSelected();
            Assert.Equal("Name taken", fixture.Answer(0));
            fixture.Wait(change);
            fixture.Settle();

            Assert.Equal(name, menu.User.Name);
            lock (fixture.Server.State.Lock)
                Assert.Equal(name, fixture.Server.State.Users[menu.User.Id].Name);
        }

        [Fact]
        public void ReferralCodeOfAnotherUserPaysBothTheBonus()
        {
            var menu = fixture.Menu;
            var controller = menu.CoinMenuController;
            fixture.Show(menu.CoinMenuScreen);
            fixture.Wait(controller.AssertLoaded(), 30000);
            fixture.Settle();
            var inviter = OtherUser();
            string code;
            int inviterCoins;
            // The code and the inviter's coins are read under one lock, so both come from the same
            // state.
            lock (fixture.Server.State.Lock)
            {
                code = fixture.Server.State.ReferralCodeOf(inviter);
                inviterCoins = inviter.Coins;
            }
            int coins = menu.Repository.Monetization.Coins;

            // Typed in lower case: codes are matched without regard to case.
            global::PrinoZa.KeyboardInput.Type(code.ToLowerInvariant());
            var enter = controller.OnEnterReferralSelected();
            Assert.Equal("Referral code activated", fixture.Answer(0));
            fixture.Wait(enter);
            fixture.Settle();

            int bonus = menu.Repository.Monetization.Settings.ReferralInvitedBonus;
            Assert.True(bonus > 0);
            Assert.True(controller.Referred);
            Assert.Equal(coins + bonus, menu.Repository.Monetization.Coins);
            lock (fixture.Server.State.Lock)
            {
                Assert.True(fixture.Server.State.Users[menu.User.Id].Referred);
                // The inviter's bonus comes from the server's settings, while the invited user's
                // bonus comes from the menu's settings.
                Assert.Equal(inviterCoins + fixture.Server.State.Settings.ReferralInviterBonus, inviter.Coins);
            }
        }

        [Fact]
        public void SongSearchKeepsTheSongsWhoseTitleHoldsTheTypedText()
        {
            var menu = fixture.Menu;
            fixture.Show(menu.SongMenuScreen);
            fixture.Wait(menu.SongMenuController.AssertLoaded(true), 30000);
            fixture.Settle();
            // The third section holds the songs and can be searched.
            var songs = (SearchableGridSection)menu.SongMenuScreen.Grid.Sections[2];

            global::PrinoZa.KeyboardInput.Type("two");
            fixture.Wait(songs.Search());

            Assert.Equal("two", songs.Keyword);
            // The clear-search item, then the one song.
            Assert.Equal(new[] { "Placeholder Two" }, songs.Items.Skip(1).Select(item => ((SongDescription)item.Model).Title));
            // The search is cleared so later tests on the shared menu see every song.
            songs.ClearSearch();
        }
    }
}
