using System;
using DalviLia.Framework.Forms;
using Xunit;
using Xunit.Abstractions;

namespace Menu.Tests
{
    [Collection("Menu")]
    public class DebugTests
    {
        private readonly MenuFixture fixture;
        private readonly ITestOutputHelper output;

        public DebugTests(MenuFixture fixture, ITestOutputHelper output)
        {
            this.fixture = fixture;
            this.output = output;
        }

        [Fact]
        public void Debug()
        {
            var main = fixture.Menu.MainMenuScreen;
            var tile = main.ExploreTile;
            output.WriteLine("current " + fixture.Menu.MenuLayer.Current + " next " + fixture.Menu.MenuLayer.Next);
            output.WriteLine("tile pos " + tile.Position + " size " + tile.Size + " screen " + tile.PointToScreen(new Microsoft.Xna.Framework.Vector2(tile.Size.Width / 2f, tile.Size.Height / 2f)) + " tappable " + tile.Tappable + " sel " + tile.Selectable + " vis " + tile.Visible + " en " + tile.Enabled);
            output.WriteLine("res " + fixture.PrinoZa.ScreenManager.Resolution + " content " + fixture.PrinoZa.ScreenManager.ContentResolution);
            output.WriteLine("menu layer vis " + fixture.Menu.Layer.Visible + " menulayer vis " + fixture.Menu.MenuLayer.Visible);
            int taps = 0;
            tile.Tap += (s, e) => taps++;
            fixture.Tap(tile);
            for (int i = 0; i < 10; i++)
            {
                fixture.RunFor(200);
                output.WriteLine("taps " + taps + " current " + fixture.Menu.MenuLayer.Current + " next " + fixture.Menu.MenuLayer.Next);
            }
            fixture.Show(main);
            output.WriteLine("back: current " + fixture.Menu.MenuLayer.Current + " next " + fixture.Menu.MenuLayer.Next);
            fixture.Tap(main.CreateTile);
            for (int i = 0; i < 10; i++)
            {
                fixture.RunFor(200);
                output.WriteLine("current " + fixture.Menu.MenuLayer.Current + " next " + fixture.Menu.MenuLayer.Next + " box " + fixture.Box.Visible + " " + fixture.Box.Title);
            }
        }
    }
}
