/*
 * Base for in-game menu screens that lays a row of four equal buttons along the bottom. Each
 * button is a ButtonItem view paired with a GameButtonController, which subclasses give a model
 * and a Selected handler. The constructor builds the buttons, Initialize sizes them from the
 * shared static pixel dimensions, and OnResolutionChanged places them left to right. Screens slide
 * for 300 ms, back presses go through the overridable OnBackPressed, and each draw puts down the
 * end-zone fade first.
 */
#region Using Directives

using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using DalviLia.Framework.Extensions;
using DalviLia.Framework.Forms;
using DalviLia.Framework.Graphics;

using PrinoZa.GameLayer.Controllers;
using PrinoZa.Grid.Controllers;
using PrinoZa.Grid.Models;
using PrinoZa.Grid.Views;
using PrinoZa.MenuLayer;
using PrinoZa.MenuLayer.Controllers;
using PrinoZa.MenuLayer.Screens;
using Size = DalviLia.Framework.Forms.Size;

#endregion

namespace PrinoZa.GameLayer.Screens
{
    public abstract class GameMenuScreen<T> : ControllerScreen<T> where T : InterfaceController<Game>
    {
        public const Int32 ButtonHeight = 50;

        /// <summary>
        /// Static, so each menu screen constructed recomputes these values from the current content
        /// width, and all screens share them.
        /// </summary>
        public static Int32 ButtonHeightPixels { get; private set; }

        public static Int32 ButtonWidthPixels { get; private set; }

        public GameButtonController Button1Controller { get; private set; }

        public GameButtonController Button2Controller { get; private set; }

        public GameButtonController Button3Controller { get; private set; }

        public GameButtonController Button4Controller { get; private set; }

        private ButtonItem button1Item;

        private ButtonItem button2Item;

        private ButtonItem button3Item;

        private ButtonItem button4Item;

        protected GameMenuScreen(T controller, Layer layer) : base (controller, layer)
        {
            Single scaleFactor = ScreenManager.ContentResolution.Width / 800f;

            // The height scales 50 units on an 800-wide layout, giving 30 pixels at a width of
            // 480. The width fits four buttons and five spacings (two margins and three gaps); at
            // 480 wide with 10-pixel spacing it is (480 - 50) / 4 = 107.5, truncated to 107.
            ButtonHeightPixels = (Int32)(ButtonHeight * scaleFactor);
            ButtonWidthPixels = (Int32)((ScreenManager.ContentResolution.Width - 5 * Menu.SpacingPixels) / 4f);

            //Animation
            NormalAnimation = new MoveAnimation(this, MoveAnimation.Direction.Left, true);
            BackstackAnimation = new MoveAnimation(this, MoveAnimation.Direction.Right, true, true);
            // All four durations are 300 ms. Normal navigation slides left and the back stack
            // slides right.
            NormalAnimation.InDuration = TimeSpan.FromMilliseconds(300);
            NormalAnimation.OutDuration = TimeSpan.FromMilliseconds(300);
            BackstackAnimation.InDuration = TimeSpan.FromMilliseconds(300);
            BackstackAnimation.OutDuration = TimeSpan.FromMilliseconds(300);
            //Button1Item
            button1Item = new ButtonItem();
            button1Item.VerticalAlignment = VerticalAlignment.Bottom;
            Controls.Add(button1Item);

            Button1Controller = new GameButtonController();
            Button1Controller.View = button1Item;
            //Button2Item
            button2Item = new ButtonItem();
            button2Item.VerticalAlignment = VerticalAlignment.Bottom;
            Controls.Add(button2Item);

            Button2Controller = new GameButtonController();
            Button2Controller.View = button2Item;
            //Button3Item
            button3Item = new ButtonItem();
            button3Item.VerticalAlignment = VerticalAlignment.Bottom;
            Controls.Add(button3Item);

            Button3Controller = new GameButtonController();
            Button3Controller.View = button3Item;
            //Button4Item
            button4Item = new ButtonItem();
            button4Item.VerticalAlignment = VerticalAlignment.Bottom;
            Controls.Add(button4Item);

            Button4Controller = new GameButtonController();
            Button4Controller.View = button4Item;
            //Back
            BackPressed += delegate { OnBackPressed(); };
        }

        /// <summary>
        /// By default, going back returns to the previous screen. The calibration screen overrides
        /// this to save instead.
        /// </summary>
        protected virtual void OnBackPressed()
        {
            NavigatePrevious();
        }

        public override void Initialize()
        {
            base.Initialize();
            button1Item.Size = new Size(ButtonWidthPixels, ButtonHeightPixels);
            button2Item.Size = new Size(ButtonWidthPixels, ButtonHeightPixels);
            button3Item.Size = new Size(ButtonWidthPixels, ButtonHeightPixels);
            button4Item.Size = new Size(ButtonWidthPixels, ButtonHeightPixels);
        }
        protected override void OnResolutionChanged()
        {
            base.OnResolutionChanged();
            // Each button's X is the previous button's X plus one width and one spacing. All four
            // share the first button's Y, one spacing above the screen height, which works with
            // the bottom alignment set in the constructor.
            button1Item.Position = new Vector2(Menu.SpacingPixels, ScreenManager.Resolution.Height - Menu.SpacingPixels);
            button2Item.Position = new Vector2(button1Item.Position.X + ButtonWidthPixels + Menu.SpacingPixels, button1Item.Position.Y);
            button3Item.Position = new Vector2(button2Item.Position.X + ButtonWidthPixels + Menu.SpacingPixels, button1Item.Position.Y);
            button4Item.Position = new Vector2(button3Item.Position.X + ButtonWidthPixels + Menu.SpacingPixels, button1Item.Position.Y);
        }

        public override void Draw(GameTime gameTime)
        {
            T controller = Controller;
            // The fade is drawn before base.Draw, so everything base.Draw renders comes after it.
            controller.Background.EndZoneScreen.DrawFade(this);

            base.Draw(gameTime);
        }
    }
}
