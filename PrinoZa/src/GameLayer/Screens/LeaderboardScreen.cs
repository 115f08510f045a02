/*
 * Extends the leaderboard menu with a Back button at the bottom-left of the screen, and keeps the
 * inherited tooltip hidden. Before the normal screen contents are drawn, it draws a fade from the
 * controller's background end-zone screen. Selecting the button navigates back one screen.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using PrinoZa.Entities;
using PrinoZa.Grid.Controllers;
using PrinoZa.Grid.Models;
using PrinoZa.Grid.Views;
using PrinoZa.MenuLayer;
using PrinoZa.MenuLayer.Controllers;
using PrinoZa.MenuLayer.Screens;
using System;
using DalviLia.Framework;
using DalviLia.Framework.Forms;

namespace PrinoZa.GameLayer.Screens
{
    public class LeaderboardScreen : LeaderboardMenuScreen
    {
		private ButtonItem button1Item;
		private GameButtonController button1Controller;

		public LeaderboardScreen(LeaderboardMenuController controller, LeaderboardController[] controllers, Layer layer)
			: base(controller, controllers, layer)
		{
			button1Item = new ButtonItem();
			button1Item.VerticalAlignment = VerticalAlignment.Bottom;
			Controls.Add(button1Item);

			button1Controller = new GameButtonController();
			// The model gives the button the label "Back" and the first background color from the
			// shared collection.
			button1Controller.Model = new OneLineItemModel(null, "Back", ColorCollection.GetBackgroundColor(0));
			button1Controller.View = button1Item;
			button1Controller.Selected += button1Controller_Clicked;

			// MenuScreen shows the tooltip whenever the controller has tooltip text; this handler
			// hides it again on every visibility change.
			Tooltip.VisibleChanged += Tooltip_VisibleChanged;
		}

		protected override void OnResolutionChanged()
		{
			base.OnResolutionChanged();
			// The button is bottom-aligned, so this y puts its bottom edge one spacing above the
			// bottom of the screen.
			button1Item.Position = new Vector2(Menu.SpacingPixels, ScreenManager.Resolution.Height - Menu.SpacingPixels);
		}
		void Tooltip_VisibleChanged(object sender, EventArgs e)
		{
			Tooltip.Visible = false;
		}

		public override void Initialize()
		{
			base.Initialize();
			// Using the pause menu's button dimensions gives this button the same size as those
			// buttons.
			button1Item.Size = new Size(PauseMenuScreen.ButtonWidthPixels, PauseMenuScreen.ButtonHeightPixels);
		}

		public override void Draw(GameTime gameTime)
		{
			// The fade is drawn first so that the screen's own controls are drawn on top of it.
			Controller.Background.EndZoneScreen.DrawFade(this);
			base.Draw(gameTime);
		}

		private void button1Controller_Clicked(object sender, EventArgs args)
		{
			NavigatePrevious();
		}
    }
}
