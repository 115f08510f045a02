/*
 * Left-aligned pause button corner, shown only while a ScoreSystemOverlay is the top screen of the
 * score overlay layer and the pause menu layer has no top screen. Selecting it raises a back
 * press.
 */
using Microsoft.Xna.Framework.Graphics;
using PrinoZa.GameLayer.Screens;
using PrinoZa.MenuLayer.Controllers.Corners;
using System;
using DalviLia.Framework.Forms;
using DalviLia.Framework.Graphics;

namespace PrinoZa.GameLayer.Controllers.Corners
{
	public class PauseCornerController : SpriteCornerController
	{
		public PauseCornerController(Game game) : base(game.Menu)
		{
			this.HorizontalAlignment = HorizontalAlignment.Left;

			game.ScoreSystemOverlay.Layer.NextChanged += this.PauseCornerController_NextChanged;
			game.GameMenuLayer.NextChanged += this.PauseCornerController_NextChanged;
			game.GameMenuLayer.CurrentChanged += this.PauseCornerController_NextChanged;
			// Game state changes also re-run the visibility test, alongside the layer changes.
			game.GameStateChanged += this.PauseCornerController_NextChanged;
		}

		private void PauseCornerController_NextChanged(object sender, EventArgs e)
		{
			this.Visible = this.GetVisible();
		}

		private bool GetVisible()
		{
			Screen scoreSystemOverlay = GetTopScreen(this.Menu.Game.ScoreSystemOverlay.Layer);
			// A non-null top screen here means a pause menu screen is current or incoming, which
			// hides the button.
			Screen gameMenu = GetTopScreen(this.Menu.Game.PauseMenuScreen.Layer);

			if (scoreSystemOverlay is ScoreSystemOverlay && gameMenu == null)
			{
				return true;
			}

			return false;
		}

		protected override void Initialize()
		{
			this.Visible = this.GetVisible();

			this.Sprite = new Sprite(PrinoZaGame.Content.Load<Texture2D>("GameScreen/Common/PauseButton"));
		}

		public override void OnSelected()
		{
			if (!this.Selectable)
			{
				return;
			}

			// Uses the same back-press path as the menu corner; no pause call is made here
			// directly.
			this.Menu.ScreenManager.RaiseBackPressed();
		}
	}
}
