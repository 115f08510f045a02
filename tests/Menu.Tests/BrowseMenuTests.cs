/*
 * Drives the explore, create and coin store screens of the shared menu against the fixture's
 * server. Each test shows its screen, waits until its controllers have loaded, settles the modals
 * and runs a few more frames before it reads the grid. The explore test matches the four top lists
 * to the grid's sections. The create test checks the tutorial and song sections and that a video
 * tutorial opens a view intent. The store test checks the product list, the once-only daily bonus
 * and Like bonus, and a cancelled purchase.
 */
using System;
using System.Linq;
using Flurry.Analytics;
using Google.Play.Billing;
using PrinoZa.Entities;
using PrinoZa.Grid;
using Xunit;

namespace Menu.Tests
{
    /// <summary>Explore, create and store.</summary>
    [Collection("Menu")]
    public class BrowseMenuTests
    {
        private readonly MenuFixture fixture;

        public BrowseMenuTests(MenuFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void ExploreShowsTheFourTopLists()
        {
            var menu = fixture.Menu;
            fixture.Show(menu.ExploreMenuScreen);
            // The order of the controllers is the order of the grid's sections, and the loop below
            // pairs them by index.
            var controllers = new[] { menu.ExploreMenuFeaturedController, menu.ExploreMenuBestRatedController, menu.ExploreMenuMostPlayedController, menu.ExploreMenuLatestController };
            foreach (var controller in controllers)
                fixture.Wait(controller.AssertLoaded(true), 30000);
            // Settle only waits for modals to close, so 100 ms of frames follow before the grid is
            // read.
            fixture.Settle();
            fixture.RunFor(100);

            var sections = menu.ExploreMenuScreen.Grid.Sections;
            for (int i = 0; i < controllers.Length; i++)
            {
                Assert.Equal(LoadState.LoadedOnline, controllers[i].LoadState);
                Assert.NotEmpty(controllers[i].SheetDescriptions);
                // Each section lists its own controller's sheets.
                Assert.Same(controllers[i].SheetDescriptions[0], sections[i][0].Model);
            }
            // The stand-in's featured list holds the team's sheets only.
            Assert.All(menu.ExploreMenuFeaturedController.SheetDescriptions, s => Assert.Equal("PrinoZa Team", s.AuthorName));

            // The details of a sheet open the sheet details.
            var sheet = menu.ExploreMenuBestRatedController.SheetDescriptions[0];
            // The selection goes through the featured controller with a sheet from the best-rated
            // list, and the details screen still receives that same sheet object.
            menu.ExploreMenuFeaturedController.OnSheetDetailsSelected(sheet);
            fixture.RunUntil(() => menu.MenuLayer.Current == menu.SheetDetailsMenuScreen);
            Assert.Same(sheet, menu.SheetDetailsMenuController.SheetDescription);
        }

        [Fact]
        public void CreateMenuListsTutorialOwnSheetsAndSongs()
        {
            var menu = fixture.Menu;
            fixture.Show(menu.CreateMenuScreen);
            var controller = menu.CreateMenuController;
            fixture.Wait(controller.AssertLoaded(true), 30000);
            fixture.Settle();
            fixture.RunFor(100);

            var sections = menu.CreateMenuScreen.Grid.Sections;
            // Three sections, and the first holds one item per tutorial.
            Assert.Equal(3, sections.Count);
            Assert.Equal(controller.Tutorials.Count, sections[0].Count);
            // Songs to write a sheet for: the featured ones first, after the search item.
            Assert.NotEmpty(controller.SongDescriptions);
            Assert.Equal("First Light", controller.SongDescriptions[0].Title);
            Assert.Same(controller.SongDescriptions[0], sections[2][1].Model);

            // The video tutorial opens in the browser.
            int started = fixture.Started().Count;
            controller.OnTutorialSelected(controller.Tutorials[0]);
            fixture.RunUntil(() => fixture.Started().Count > started);
            Assert.Equal(Android.Content.Intent.ActionView, fixture.Started().Last().Action);
            Assert.True(menu.User.CreatorTutorialWatched);
        }

        [Fact]
        public void StoreListsProductsPaysTheDailyBonusAndTheLikeOnceAndLeavesAPurchaseUnpaid()
        {
            var menu = fixture.Menu;
            var controller = menu.CoinMenuController;
            // Invalidate forces a fresh load, so the products and bonus state come from this
            // test's load.
            controller.Invalidate();
            fixture.Show(menu.CoinMenuScreen);
            fixture.Wait(controller.AssertLoaded(true), 30000);
            fixture.Settle();
            fixture.RunFor(100);

            // fanpack first; the seven products the store lists and the restore item in the second section.
            Assert.Equal(LoadState.LoadedOnline, controller.LoadState);
            Assert.Equal("fanpack", controller.InAppProducts[0].ProductId);
            // Sorted ordinally, so this check ignores the order in which the store returns the
            // products.
            Assert.Equal(new[] { "coins100", "coins1000", "coins300", "coins500", "difficulty", "doubler", "fanpack" }, controller.InAppProducts.Select(p => p.ProductId).OrderBy(p => p, StringComparer.Ordinal));
            Assert.Equal(8, menu.CoinMenuScreen.Grid.Sections[1].Count);

            // The daily bonus pays once a day and sets the reminder for the next one.
            int coins = menu.Repository.Monetization.Coins;
            Assert.True(controller.DailyBonusReady);
            fixture.Wait(controller.OnDailyBonusSelected());
            fixture.Settle();
            Assert.Equal(coins + controller.DailyBonusAmount, menu.Repository.Monetization.Coins);
            Assert.False(controller.DailyBonusReady);
            // Claiming sets exactly one alarm, and it repeats once a day.
            var alarm = Assert.Single(Android.App.AlarmManager.Instance.Alarms);
            Assert.Equal(Android.App.AlarmManager.IntervalDay, alarm.IntervalMillis);
            // A second claim on the same day leaves the coins at the first claim's total.
            fixture.Wait(controller.OnDailyBonusSelected());
            Assert.Equal(coins + controller.DailyBonusAmount, menu.Repository.Monetization.Coins);

            // The Like opens the page; coming back to the game pays the bonus, once.
            coins = menu.Repository.Monetization.Coins;
            controller.OnFacebookBonusSelected();
            fixture.RunUntil(() => controller.FacebookBonusClaimed, 15000);
            int liked = menu.Repository.Monetization.Coins;
            Assert.True(liked > coins);
            // A second Like pays nothing: after 500 ms the coins still equal the amount after the
            // first Like.
            controller.OnFacebookBonusSelected();
            fixture.RunFor(500);
            Assert.Equal(liked, menu.Repository.Monetization.Coins);

            // A purchase the store's user cancels pays nothing.
            coins = menu.Repository.Monetization.Coins;
            fixture.Wait(controller.OnProductSelected(controller.InAppProducts.Single(p => p.ProductId == "coins100")));
            fixture.Settle();
            Assert.Equal(coins, menu.Repository.Monetization.Coins);
            // The analytics event records the product id and Purchased=False.
            var buy = FlurryAgent.Events.Last(e => e.Name == "Buy product");
            Assert.Equal(new[] { "Product ID=coins100", "Purchased=False" }, buy.Parameters.Select(p => p.ToString()));
        }
    }
}
