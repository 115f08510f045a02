using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using PrinoZa.Entities;
using PrinoZa.MenuLayer.Controllers;
using PrinoZa.MenuLayer.Screens.Common;
using DalviLia.Framework.Extensions.Drawing;
using DalviLia.Framework.Extensions.SpriteFont;
using DalviLia.Framework.Forms;
using DalviLia.Framework.Graphics;
using DalviLia.Framework.Input.Touch;
using PrinoZa.Grid.Controllers;
using PrinoZa.Grid.Models;
using PrinoZa.Grid.Views;
using DalviLia.Framework.Graphics.Effects;
using DalviLia.Framework.Screens;
using PrinoZa.ResourceMemory;

namespace PrinoZa.MenuLayer.Screens
{
    /// <summary>
    /// Picks a difficulty for the chosen song and sheet; the top two levels show locked icons and
    /// an unlock button until unlocked.
    /// </summary>
    public class DifficultyMenuScreen : MenuScreen<DifficultyMenuController>
    {
       

        // container to scale
        private Control container;

        // song
        private ButtonItem songLabelItem;
        private GridItem songItem;
        private SongItemController songController;


        // sheet
        private ButtonItem sheetLabelItem;
        private SheetItem sheetItem;
        private SheetItemController sheetController;

        // difficulty
        private ButtonItem begineerButton;
        private ButtonItem easyButton;
        private ButtonItem mediumButton;
        private ButtonItem hardButton;
        private ButtonItem expertButton;
        private ButtonItem unlockButton;

        private void DifficultyMenuController_PropertyChanged()
        {
            songController.Model = Controller.SongDescription;
            sheetController.Model = Controller.SheetDescription;

            // Locked state swaps only the hard and expert icons; the first three levels always use
            // their LoadContent icons.
            if (Controller.DifficultyUnlocked)
            {
                hardButton.IconSprite = new Sprite(Game.Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Menu/DifficultyMenu/Difficulty4"));
                expertButton.IconSprite = new Sprite(Game.Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Menu/DifficultyMenu/Difficulty5"));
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
            float managerAspectRatio = (float)ScreenManager.Resolution.Width / (float)ScreenManager.Resolution.Height;
            // Shrinks content on screens wider than 16:9; e.g. at 2.0 the scale is 1.78 / 2.0 =
            // 0.89, at 1.5 it stays 1.
            container.Scale = managerAspectRatio > 1.78f ? 1.78f / managerAspectRatio : 1f;
            // Centres vertically the tooltip plus five difficulty buttons with four gaps between
            // them, scaled by the container scale.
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
            // The unlock button sits just below hard, with half spacing, overlapping the expert
            // slot.
            unlockButton.Position = new Vector2(begineerButton.Position.X, hardButton.Position.Y + hardButton.Size.Height + (Menu.SpacingPixels / 2f));
        }  

        //// called when graphics resources need to be loaded
        protected override void LoadContent()
        {
            base.LoadContent();
            begineerButton.IconSprite = new Sprite(Game.Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Menu/DifficultyMenu/Difficulty1"));
            easyButton.IconSprite = new Sprite(Game.Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Menu/DifficultyMenu/Difficulty2"));
            mediumButton.IconSprite = new Sprite(Game.Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Menu/DifficultyMenu/Difficulty3"));
            unlockButton.IconSprite = new Sprite(Game.Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Menu/DifficultyMenu/Unlock"));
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
