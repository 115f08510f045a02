/*
 * Taps each tile of the main menu and checks that the tile opens its screen.
 */
using DalviLia.Framework.Forms;
using Xunit;

namespace Menu.Tests
{
    [Collection("Menu")]
    public class MainMenuTests
    {
        private readonly MenuFixture fixture;

        public MainMenuTests(MenuFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void EachTileNavigatesToItsScreen()
        {
            var menu = fixture.Menu;
            var main = menu.MainMenuScreen;
            var tiles = new (Control, Screen)[]
            {
                (main.ExploreTile, menu.ExploreMenuScreen),
                (main.CreateTile, menu.CreateMenuScreen),
                (main.PlayTile, menu.SongMenuScreen),
                (main.ProfileTile, menu.ProfileMenuScreen),
                (main.SettingsTile, menu.SettingsMenuScreen)
            };
            foreach (var (tile, screen) in tiles)
            {
                // The test returns to the main menu before each tap, so every tile is tapped from
                // there.
                fixture.Show(main);
                fixture.Tap(tile);
                // A null Next means the transition has ended and Current is the screen it reached.
                fixture.RunUntil(() => menu.MenuLayer.Next == null);
                Assert.Same(screen, menu.MenuLayer.Current);
            }
            fixture.Show(main);
        }
    }
}
