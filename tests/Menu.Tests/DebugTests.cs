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

        private void Log(string text)
        {
            System.IO.File.AppendAllText("/tmp/h6-debug.log", text + "\n");
        }

        [Fact]
        public void Debug()
        {
            var main = fixture.Menu.MainMenuScreen;
            var tile = main.ExploreTile;
            Log("current " + fixture.Menu.MenuLayer.Current + " next " + fixture.Menu.MenuLayer.Next);
            Log("tile pos " + tile.Position + " size " + tile.Size + " screen " + tile.PointToScreen(new Microsoft.Xna.Framework.Vector2(tile.Size.Width / 2f, tile.Size.Height / 2f)) + " tappable " + tile.Tappable + " sel " + tile.Selectable + " vis " + tile.Visible + " en " + tile.Enabled);
            Log("res " + fixture.PrinoZa.ScreenManager.Resolution + " content " + fixture.PrinoZa.ScreenManager.ContentResolution);
            Log("menu layer vis " + fixture.Menu.Layer.Visible + " menulayer vis " + fixture.Menu.MenuLayer.Visible);
            int taps = 0;
            tile.Tap += (s, e) => taps++;
            fixture.Tap(tile);
            for (int i = 0; i < 10; i++)
            {
                fixture.RunFor(200);
                Log("taps " + taps + " current " + fixture.Menu.MenuLayer.Current + " next " + fixture.Menu.MenuLayer.Next);
            }
            fixture.Show(main);
            Log("back: current " + fixture.Menu.MenuLayer.Current + " next " + fixture.Menu.MenuLayer.Next);
            fixture.Tap(main.CreateTile);
            for (int i = 0; i < 10; i++)
            {
                fixture.RunFor(200);
                Log("current " + fixture.Menu.MenuLayer.Current + " next " + fixture.Menu.MenuLayer.Next + " box " + fixture.Box.Visible + " " + fixture.Box.Title);
            }
        }
    }
}
