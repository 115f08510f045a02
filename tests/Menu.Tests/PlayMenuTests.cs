using System;
using System.Linq;
using DalviLia.Framework.Forms;
using Google.Play.Billing;
using PrinoZa.Entities;
using PrinoZa.Grid;
using Xunit;

namespace Menu.Tests
{
    /// <summary>The way to a run: songs, their sheets, the difficulty.</summary>
    [Collection("Menu")]
    public class PlayMenuTests
    {
        /// <summary>
        /// Given by xUnit through the constructor; every test reaches the menu and server through
        /// it.
        /// </summary>
        private readonly MenuFixture fixture;

        public PlayMenuTests(MenuFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void SongMenuListsTheBuiltInAlbumAndTheFeaturedSongs()
        {
            var menu = fixture.Menu;
            var controller = menu.SongMenuController;
            fixture.Show(menu.SongMenuScreen);
            fixture.Wait(controller.AssertLoaded(true), 30000);
            fixture.Settle();

            Assert.Equal(LoadState.LoadedOnline, controller.LoadState);
            // The songs are those of the albums (the built-in one among them) that sheets exist for.
            var album = menu.Repository.SongRepository.Albums.Single(a => a.Name == "Collection 1");
            Assert.Equal(MenuFixture.BuiltInTitles, album.Songs.Select(s => s.Title));
            // Only songs with at least one entry in MatchingSongs count, kept in album order, so
            // this compares sequence and order.
            Assert.Equal(menu.Repository.SongRepository.Albums.SelectMany(a => a.Songs).Where(s => s.MatchingSongs.Count > 0), controller.SongDescriptions);
            // Compared sorted, so this holds whatever order the albums give: the built-in titles
            // are exactly the songs with sheets.
            Assert.Equal(MenuFixture.BuiltInTitles.OrderBy(t => t), controller.SongDescriptions.Select(s => s.Title).OrderBy(t => t));
            Assert.Equal(new[] { "First Light", "Low Tide" }, controller.FeaturedSongs.Select(s => s.Title).OrderBy(t => t));

            // Tutorial, featured songs, then the searchable songs behind "search" and "random song".
            var sections = menu.SongMenuScreen.Grid.Sections;
            Assert.Equal(3, sections.Count);
            Assert.Equal(1, sections[0].Count);
            Assert.Equal(2, sections[1].Count);
            var songs = (SearchableGridSection)sections[2];
            // With N searchable songs the section holds N + 3 items; for 5 songs that is 8.
            Assert.Equal(2 + controller.SongDescriptions.Count + 1, songs.Count);

            // A featured song opens its sheet list and is reported to its analytics property.
            var featured = controller.FeaturedSongs[0];
            controller.OnFeaturedSongSelected(featured);
            fixture.RunUntil(() => menu.MenuLayer.Current == menu.SheetListMenuScreen);
            Assert.Same(featured, menu.SheetListMenuController.SongDescription);
            fixture.RunUntil(() =>
            {
                // Both reads of server state in this class take State.Lock first.
                lock (fixture.Server.State.Lock)
                    return fixture.Server.State.AnalyticsHits.Any(hit => hit.Contains("tid=" + featured.AnalyticsId) && hit.Contains("Song+selected+for+play"));
            });
        }

        [Fact]
        public void SongOpensItsSheetListWithLocalAndOnlineSheetsInTheirBuckets()
        {
            var menu = fixture.Menu;
            fixture.Wait(menu.SongMenuController.AssertLoaded(true), 30000);
            var song = menu.SongMenuController.FeaturedSongs.Single(s => s.Title == "First Light");
            // A sheet made on this device for the song.
            var remote = fixture.Wait(menu.Repository.SongRepository.GetRemoteSong(song));
            // An empty Sheet with zero duration by the device's user, saved so the sheet list
            // finds it among the local sheets.
            var own = new SheetDescription(remote, TimeSpan.Zero, menu.User.Name) { Sheet = new Sheet() };
            fixture.Wait(menu.Repository.SheetRepository.SaveSheet(own));

            menu.SongMenuController.OnFeaturedSongSelected(song);
            fixture.RunUntil(() => menu.MenuLayer.Current == menu.SheetListMenuScreen);
            var controller = menu.SheetListMenuController;
            fixture.Wait(controller.AssertLoaded(true), 30000);
            fixture.Settle();
            // Extra frames after Settle, before the sections are counted.
            fixture.RunFor(100);

            // The stand-in's featured sheet of the song (a team sheet); the own sheet is local.
            Assert.Equal(LoadState.LoadedOnline, controller.LoadState);
            Assert.Equal(new[] { own.Id }, controller.LocalSheets.Select(s => s.Id));
            Assert.Equal(new Guid("00000000-0000-4000-8000-000000000201"), Assert.Single(controller.FeaturedSheets).Id);
            // Local (the record item and the own sheet), Featured, then the four quality buckets.
            var sections = menu.SheetListMenuScreen.Grid.Sections;
            Assert.Equal(6, sections.Count);
            // The record item plus the one saved sheet.
            Assert.Equal(2, sections[0].Count);
            Assert.Same(controller.FeaturedSheets[0], sections[1][0].Model);

            // A sheet of the list leads to the difficulty menu.
            controller.OnSheetSelected(controller.FeaturedSheets[0]);
            fixture.RunUntil(() => menu.MenuLayer.Current == menu.DifficultyMenuScreen);
            Assert.Same(controller.FeaturedSheets[0], menu.DifficultyMenuController.SheetDescription);
            // Removes the sheet saved at the start, so the local sheets of this song return to
            // what they were.
            fixture.Wait(menu.Repository.SheetRepository.RemoveLocalSheet(own));
        }

        [Fact]
        public void TopLevelsStayLockedUntilTheUnlockIsBought()
        {
            var menu = fixture.Menu;
            var controller = menu.DifficultyMenuController;
            // The song and sheet are set on the controller directly, without passing through the
            // song and sheet menus.
            controller.SongDescription = fixture.BuiltInSong(MenuFixture.BuiltInTitles[0]);
            controller.SheetDescription = new SheetDescription(controller.SongDescription);
            fixture.Show(menu.DifficultyMenuScreen);
            Assert.False(controller.DifficultyUnlocked);
            // ApprovePurchases is static on BillingService, so the finally resets it even when an
            // assertion throws.
            try
            {
                // Hard while locked goes to the purchase, which the store's user cancels.
                var hard = Button(menu, "hardButton");
                // With purchases not approved, the purchase started by this tap is cancelled,
                // leaving the level locked and the screen unchanged.
                fixture.Tap(hard);
                fixture.Settle();
                Assert.False(controller.DifficultyUnlocked);
                Assert.Equal(menu.DifficultyMenuScreen, menu.MenuLayer.Current);

                // The unlock button, with the purchase approved, unlocks them.
                BillingService.ApprovePurchases = true;
                var unlock = Button(menu, "unlockButton");
                Assert.True(unlock.Visible);
                fixture.Tap(unlock);
                fixture.RunUntil(() => controller.DifficultyUnlocked, 15000);
                fixture.Answer(0);
                fixture.RunUntil(() => !unlock.Visible);
                // The unlock must also reach the server as a "difficulty" product on this user's
                // record.
                lock (fixture.Server.State.Lock)
                    Assert.Contains("difficulty", fixture.Server.State.Users[menu.User.Id].Products);
            }
            finally
            {
                BillingService.ApprovePurchases = false;
            }
        }

        /// <summary>
        /// Reads a non-public instance field of DifficultyMenuScreen by name; a wrong name makes
        /// GetField return null, and the call then throws NullReferenceException.
        /// </summary>
        private static Control Button(global::PrinoZa.MenuLayer.Menu menu, string name)
        {
            return (Control)typeof(global::PrinoZa.MenuLayer.Screens.DifficultyMenuScreen)
                .GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .GetValue(menu.DifficultyMenuScreen);
        }
    }
}
