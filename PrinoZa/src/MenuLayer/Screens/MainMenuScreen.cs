/*
 * Builds the main menu: a logo above a three-column row of five tiles, each forwarding its tap to
 * the matching controller action. The layout is recomputed on every resolution change, where the
 * tile size is derived from the content width and the vertical spare space is shared between the
 * gaps around the logo and tiles. Tile titles and the tooltip text are refreshed at construction,
 * on tooltip changes, and on controller changes. Controller changes are dispatched to the update
 * thread first. The logo may carry a hue effect whose interpolation parameter cycles every two
 * seconds; if the effect fails to load the logo is drawn without it.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using DalviLia.Framework;
using DalviLia.Framework.Extensions;
using DalviLia.Framework.Forms;
using DalviLia.Framework.Graphics;
using DalviLia.Framework.Input;
using DalviLia.Framework.Input.Touch;
using DalviLia.Framework.Threading;
using PrinoZa.MenuLayer.Controllers;
using PrinoZa.MenuLayer.Screens.Common;
using PrinoZa.Flurry;
using PrinoZa.Grid;

namespace PrinoZa.MenuLayer.Screens
{
    public class MainMenuScreen : MenuScreen<MainMenuController>
    {
        public TileControl ExploreTile { get; private set; }
        public TileControl CreateTile { get; private set; }
        public TileControl PlayTile { get; private set; }
        public TileControl ProfileTile { get; private set; }
        public TileControl SettingsTile { get; private set; }

        private PictureBox logo;

        public MainMenuScreen(MainMenuController controller, Layer layer)
            : base(controller, layer)
        {
            // The logo is centred on its X position; its height comes from the image.
            logo = new PictureBox(ScreenManager);
            // Centre alignment means the logo's X position is its midpoint, so half the content
            // width centres it.
            logo.HorizontalAlignment = HorizontalAlignment.Center;
            Controls.Add(logo);

            ExploreTile = new TileControl();
            ExploreTile.Tap += ExploreTile_Tap;
            Controls.Add(ExploreTile);

            CreateTile = new TileControl();
            CreateTile.Tap += CreateTile_Tap;
            Controls.Add(CreateTile);

            PlayTile = new TileControl();
            PlayTile.Tap += PlayTile_Tap;
            Controls.Add(PlayTile);

            ProfileTile = new TileControl();
            ProfileTile.Tap += ProfileTile_Tap;
            Controls.Add(ProfileTile);

            SettingsTile = new TileControl();
            SettingsTile.Tap += SettingsTile_Tap;
            Controls.Add(SettingsTile);

            Controller.PropertyChanged += Controller_PropertyChanged;
            Tooltip.TooltipChanged += Tooltip_TooltipChanged;

            // The titles are set once now; later controller changes set them again.
            MainMenuController_PropertyChanged();
        }

        private void MainMenuController_PropertyChanged()
        {
            ExploreTile.Title = "Explore";
            CreateTile.Title = "Create";
            PlayTile.Title = "Play";
            ProfileTile.Title = "Profile";
            SettingsTile.Title = "Settings";

            Tooltip.TooltipText = Controller.Tooltip;
        }

        protected override void OnResolutionChanged()
        {
            base.OnResolutionChanged();

            // Use full width of content area, logo has flexible height

            // Determine size of boxes such that they fill out the remaining space

            float size = (ScreenManager.ContentResolution.Width - 4 * Menu.SpacingPixels) / 3;
            // Two half-height tiles and one gap stack to the height of one square. With size 144
            // and spacing 12: (144 - 12) / 2 = 66.
            float smallBoxSize = (size - Menu.SpacingPixels) / 2;

            // The vertical space left after the logo, the tile row and the footer is split into
            // thirds. One third goes above the logo, one between the logo and the tiles, and the
            // last stays below the tiles.
            float logoY = (ScreenManager.Resolution.Height - logo.Size.Height - size - Menu.FooterPixels) / 3;
            logo.Position = new Vector2(ScreenManager.ContentResolution.Width * 0.5f, logoY);

            // Tiles start one gap (logoY) below the logo's bottom edge.
            float tilesY = logo.Size.Height + logo.Position.Y + logoY;

            // Tiles

            Size largeTile = new Vector2(size, smallBoxSize);
            Size square = new Vector2(size, size);

            // The left column stacks Explore above Create, the middle column holds the square Play
            // tile, and the right column stacks Profile above Settings. Column X positions are
            // spacing, 2*spacing + size and 3*spacing + 2*size.
            ExploreTile.Size = largeTile;
            ExploreTile.TileIcon.FillColor = ColorCollection.GetBackgroundColor(0);
            ExploreTile.Position = new Vector2(Menu.SpacingPixels, tilesY);

            CreateTile.Size = largeTile;
            CreateTile.TileIcon.FillColor = ColorCollection.GetBackgroundColor(5);
            CreateTile.Position = new Vector2(Menu.SpacingPixels, tilesY + Menu.SpacingPixels + smallBoxSize);

            PlayTile.Size = square;
            PlayTile.TileIcon.FillColor = ColorCollection.GetBackgroundColor(11);
            PlayTile.Position = new Vector2(2 * Menu.SpacingPixels + size, tilesY);

            ProfileTile.Size = largeTile;
            ProfileTile.TileIcon.FillColor = ColorCollection.GetBackgroundColor(6);
            ProfileTile.Position = new Vector2(3 * Menu.SpacingPixels + 2 * size, tilesY);

            SettingsTile.Size = largeTile;
            SettingsTile.TileIcon.FillColor = ColorCollection.GetBackgroundColor(1);
            SettingsTile.Position = new Vector2(3 * Menu.SpacingPixels + 2 * size, tilesY + Menu.SpacingPixels + smallBoxSize);
        }

        protected override void LoadContent()
        {
            base.LoadContent();

            logo.BackgroundImage = new Sprite(Game.Content.Load<Texture2D>("Menu/Logo"));

            try
            {
                // A failure to load the effect is swallowed, so the effect stays unset and Update
                // skips the parameter write.
                logo.Effect = Game.Content.Load<Effect>("../Common/Effects/Hue");
            }
            catch
            {
            }

            ExploreTile.TileIcon.IconSprite = new Sprite(Game.Content.Load<Texture2D>("Menu/MainMenu/ExploreMain"));
            CreateTile.TileIcon.IconSprite = new Sprite(Game.Content.Load<Texture2D>("Menu/MainMenu/CreateMain"));
            PlayTile.TileIcon.IconSprite = new Sprite(Game.Content.Load<Texture2D>("Menu/MainMenu/PlayMain"));
            ProfileTile.TileIcon.IconSprite = new Sprite(Game.Content.Load<Texture2D>("Menu/MainMenu/ProfileMain"));
            SettingsTile.TileIcon.IconSprite = new Sprite(Game.Content.Load<Texture2D>("Menu/MainMenu/SettingsMain"));
        }

        /// <summary>
        /// Back on the main menu exits the game instead of navigating.
        /// </summary>
        protected override void OnBackPressed()
        {
            Game.Exit();
        }

        public override async void OnNavigatedTo()
        {
            base.OnNavigatedTo();

            await Controller.OnNavigatedTo();
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            var interval = TimeSpan.FromSeconds(2);

            // The remainder of total game time over two seconds gives a value that ramps from 0
            // towards 1 and wraps around. At 3 seconds of game time: 1s / 2s = 0.5.
            float interpolation = (float)(gameTime.TotalGameTime.Ticks % interval.Ticks) / interval.Ticks;

            if (logo.Effect != null)
            {
                logo.Effect.Parameters["Interpolation"].SetValue(interpolation);
            }
        }

        #region Event handlers

        private void ExploreTile_Tap(object sender, GestureEventArgs args)
        {
            Controller.OnExporeSelected();
        }

        private void CreateTile_Tap(object sender, GestureEventArgs args)
        {
            Controller.OnCreateSelected();
        }

        private void PlayTile_Tap(object sender, GestureEventArgs args)
        {
            Controller.OnPlaySelected();
        }

        private void ProfileTile_Tap(object sender, GestureEventArgs args)
        {
            Controller.OnProfileSelected();
        }

        private void SettingsTile_Tap(object sender, GestureEventArgs args)
        {
            Controller.OnSettingsSelected();
        }

        /// <summary>
        /// Unlike controller changes, this refresh runs directly on the raising thread, without
        /// going through the dispatcher.
        /// </summary>
        private void Tooltip_TooltipChanged(object sender, EventArgs args)
        {
            MainMenuController_PropertyChanged();
        }

        void Controller_PropertyChanged(object sender, EventArgs args)
        {
            // Controller changes may come from another thread, so the refresh is queued onto the
            // update thread.
            Dispatcher.BeginInvoke(DispatcherType.Update, MainMenuController_PropertyChanged);
        }

        #endregion
    }
}
