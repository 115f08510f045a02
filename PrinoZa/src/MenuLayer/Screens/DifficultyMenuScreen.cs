/*
 * Lays out the difficulty picker: the chosen song and sheet as tiles on either side, and five
 * difficulty buttons in a centred column. Everything sits in one container that shrinks on screens
 * wider than 1.78:1. Taps on a difficulty or on Unlock go straight to the controller. Controller
 * changes are dispatched to the update pass, where the tiles take their models and the top two
 * levels switch between locked and unlocked icons. OnResolutionChanged positions every item from
 * the current resolution and the button sizes, and LoadContent loads fonts and the fixed icons.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using PrinoZa.Entities;
using PrinoZa.MenuLayer.Controllers;
using PrinoZa.MenuLayer.Screens.Common;
using DalviLia.Framework.Forms;
using DalviLia.Framework.Graphics;
using DalviLia.Framework.Input.Touch;
using DalviLia.Framework.Threading;
using PrinoZa.Grid.Controllers;
using PrinoZa.Grid.Models;
using PrinoZa.Grid.Views;

namespace PrinoZa.MenuLayer.Screens
{
    public class DifficultyMenuScreen : MenuScreen<DifficultyMenuController>
    {
       

        // container to scale
        private Control container;

        // song
        private ButtonItem songLabelItem;
        /// <summary>
        /// Tile for the song; its model is set through songController when the controller reports a
        /// change.
        /// </summary>
        private GridItem songItem;
        private SongItemController songController;


        // sheet
        private ButtonItem sheetLabelItem;
        /// <summary>
        /// Tile for the sheet; its model is set through sheetController in the same way.
        /// </summary>
        private SheetItem sheetItem;
        private SheetItemController sheetController;

        // difficulty
        private ButtonItem begineerButton;
        private ButtonItem easyButton;
        private ButtonItem mediumButton;
        private ButtonItem hardButton;
        private ButtonItem expertButton;
        private ButtonItem unlockButton;

        public DifficultyMenuScreen(DifficultyMenuController controller, Layer layer)
            : base(controller, layer)
        {
            // Everything sits in one container, so it can be scaled down on wide screens.
            container = new Control(ScreenManager);
            Controls.Add(container);

            // song: a caption above the song's tile
            songLabelItem = CreateLabelItem("Song");
            songItem = new GridItem();
            songItem.HorizontalAlignment = HorizontalAlignment.Center;
            container.Controls.Add(songItem);
            songController = new SongItemController();
            songController.View = songItem;

            // sheet: a caption above the sheet's tile
            sheetLabelItem = CreateLabelItem("Sheet");
            sheetItem = new SheetItem();
            sheetItem.HorizontalAlignment = HorizontalAlignment.Center;
            container.Controls.Add(sheetItem);
            sheetController = new SheetItemController();
            sheetController.View = sheetItem;

            // difficulty: one button per level, from the easiest down to the hardest
            begineerButton = CreateDifficultyButton(Difficulty.Beginner, 0);
            easyButton = CreateDifficultyButton(Difficulty.Easy, 1);
            mediumButton = CreateDifficultyButton(Difficulty.Medium, 2);
            hardButton = CreateDifficultyButton(Difficulty.Hard, 3);
            expertButton = CreateDifficultyButton(Difficulty.Expert, 4);

            // Added last, so it is drawn over the expert slot while the top levels are locked.
            unlockButton = new ButtonItem();
            unlockButton.HorizontalAlignment = HorizontalAlignment.Center;
            unlockButton.Label = "Unlock";
            unlockButton.FillColor = ColorCollection.GetBackgroundColor(11);
            unlockButton.Tap += (sender, args) => Controller.UnlockDifficultySelected();
            container.Controls.Add(unlockButton);

            Controller.PropertyChanged += (sender, args) => Dispatcher.BeginInvoke(DispatcherType.Update, DifficultyMenuController_PropertyChanged);
        }

        /// <summary>
        /// Builds a caption styled as a button with the neutral background colour, adds it to the
        /// container and returns it; the song and sheet captions both use it.
        /// </summary>
        private ButtonItem CreateLabelItem(string label)
        {
            var item = new ButtonItem();
            item.HorizontalAlignment = HorizontalAlignment.Center;
            item.Label = label;
            item.FillColor = ColorCollection.GetBackgroundColor(0);
            // A caption only: it takes no taps.
            item.Selectable = false;
            item.TapBehavior.Enabled = false;
            container.Controls.Add(item);
            return item;
        }

        /// <summary>
        /// Makes one button per level, labelled with the level's name and tinted by colorIndex. The
        /// lambda captures the parameter, so each button reports its own level to the controller.
        /// </summary>
        private ButtonItem CreateDifficultyButton(Difficulty difficulty, int colorIndex)
        {
            var button = new ButtonItem();
            button.HorizontalAlignment = HorizontalAlignment.Center;
            button.Label = difficulty.GetName();
            button.FillColor = ColorCollection.GetBackgroundColor(colorIndex);
            button.Tap += (sender, args) => Controller.DifficultySelected(difficulty);
            container.Controls.Add(button);
            return button;
        }

        private void DifficultyMenuController_PropertyChanged()
        {
            songController.Model = Controller.SongDescription;
            sheetController.Model = Controller.SheetDescription;

            // Only the hard and expert icons depend on the lock; the other three are set once in
            // LoadContent, so these two get no icon before this handler first runs.
            if (Controller.DifficultyUnlocked)
            {
                hardButton.IconSprite = new Sprite(Game.Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Menu/DifficultyMenu/Difficulty4"));
                expertButton.IconSprite = new Sprite(Game.Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Menu/DifficultyMenu/Difficulty5"));
                // Hiding Unlock uncovers the expert button it was drawn over.
                unlockButton.Visible = false;
            }
            else
            {
                hardButton.IconSprite = new Sprite(Game.Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Menu/DifficultyMenu/Difficulty4Locked"));
                expertButton.IconSprite = new Sprite(Game.Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Menu/DifficultyMenu/Difficulty5Locked"));
                unlockButton.Visible = true;
            }
        }


        // do some math because screen size isnt constant, set positions of controls
        protected override void OnResolutionChanged()
        {
            base.OnResolutionChanged();
            // The scale caps the layout's width-to-height ratio at 1.78. At 2560×1080 the ratio is
            // about 2.37, giving a scale of about 0.75; at 1280×720 the ratio is about 1.778, not
            // above 1.78, so the scale stays 1.
            float managerAspectRatio = (float)ScreenManager.Resolution.Width / (float)ScreenManager.Resolution.Height;
            container.Scale = managerAspectRatio > 1.78f ? 1.78f / managerAspectRatio : 1f;
            // Centres vertically a block as tall as the tooltip plus five buttons and four gaps,
            // scaled. For instance, with height 720, a 60-pixel tooltip, 100-pixel buttons,
            // 10-pixel spacing and scale 1, it is (720 − (60 + 500 + 40)) / 2 = 60.
            var initialY = (ScreenManager.Resolution.Height - (TooltipControl.TooltipHeightPixels + begineerButton.Size.Height * 5 + (Menu.SpacingPixels * 4)) * container.Scale) / 2;


            // song
            songLabelItem.Position = new Vector2((ScreenManager.Resolution.Width - easyButton.Size.Width) / 4f, initialY);
            songItem.Position = new Vector2(songLabelItem.Position.X, songLabelItem.Position.Y + songLabelItem.Size.Height + Menu.SpacingPixels);

            // sheet
            sheetLabelItem.Position = new Vector2(ScreenManager.Resolution.Width - songLabelItem.Position.X, initialY);
            sheetItem.Position = new Vector2(sheetLabelItem.Position.X, sheetLabelItem.Position.Y + sheetLabelItem.Size.Height + Menu.SpacingPixels);

            // difficulty
            begineerButton.Position = new Vector2(ScreenManager.Resolution.Width / 2f, initialY);
            easyButton.Position = new Vector2(begineerButton.Position.X, begineerButton.Position.Y + begineerButton.Size.Height + Menu.SpacingPixels);
            mediumButton.Position = new Vector2(begineerButton.Position.X, easyButton.Position.Y + easyButton.Size.Height + Menu.SpacingPixels);
            hardButton.Position = new Vector2(begineerButton.Position.X, mediumButton.Position.Y + mediumButton.Size.Height + Menu.SpacingPixels);
            expertButton.Position = new Vector2(begineerButton.Position.X, hardButton.Position.Y + hardButton.Size.Height + Menu.SpacingPixels);
            // Placed half a gap below the hard button, which puts it half a gap higher than the
            // expert button it covers.
            unlockButton.Position = new Vector2(begineerButton.Position.X, hardButton.Position.Y + hardButton.Size.Height + (Menu.SpacingPixels / 2f));
        }  

        //// called when graphics resources need to be loaded
        protected override void LoadContent()
        {
            base.LoadContent();
            // Only the three levels that never lock get fixed icons here; the hard and expert
            // icons come from the controller handler.
            begineerButton.IconSprite = new Sprite(Game.Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Menu/DifficultyMenu/Difficulty1"));
            easyButton.IconSprite = new Sprite(Game.Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Menu/DifficultyMenu/Difficulty2"));
            mediumButton.IconSprite = new Sprite(Game.Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Menu/DifficultyMenu/Difficulty3"));
            unlockButton.IconSprite = new Sprite(Game.Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Menu/DifficultyMenu/Unlock"));
            // All captions and buttons share the large font.
            songLabelItem.SpriteFont = Game.Content.Load<Microsoft.Xna.Framework.Graphics.SpriteFont>("Fonts/Large");
            sheetLabelItem.SpriteFont = Game.Content.Load<Microsoft.Xna.Framework.Graphics.SpriteFont>("Fonts/Large");
            begineerButton.SpriteFont = Game.Content.Load<Microsoft.Xna.Framework.Graphics.SpriteFont>("Fonts/Large");
            easyButton.SpriteFont = Game.Content.Load<Microsoft.Xna.Framework.Graphics.SpriteFont>("Fonts/Large");
            mediumButton.SpriteFont = Game.Content.Load<Microsoft.Xna.Framework.Graphics.SpriteFont>("Fonts/Large");
            hardButton.SpriteFont = Game.Content.Load<Microsoft.Xna.Framework.Graphics.SpriteFont>("Fonts/Large");
            expertButton.SpriteFont = Game.Content.Load<Microsoft.Xna.Framework.Graphics.SpriteFont>("Fonts/Large");
            unlockButton.SpriteFont = Game.Content.Load<Microsoft.Xna.Framework.Graphics.SpriteFont>("Fonts/Large");

        }
    }
}
