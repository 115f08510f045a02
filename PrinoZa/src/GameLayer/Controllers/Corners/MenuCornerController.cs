/*
 * Left-aligned menu button corner, shown only while an EditorOverlay is the top screen of the
 * editor overlay layer and the editor menu layer has no top screen. Selecting it raises a back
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
	public class MenuCornerController : SpriteCornerController
	{
		public MenuCornerController(Game game) : base(game.Menu)
		{
			this.HorizontalAlignment = HorizontalAlignment.Left;

			// Each of these layer changes can alter the visibility test, so all of them re-run
			// GetVisible.
			game.EditorOverlay.Layer.NextChanged += this.MenuCornerController_NextChanged;
			game.GameMenuLayer.NextChanged += this.MenuCornerController_NextChanged;
			game.GameMenuLayer.CurrentChanged += this.MenuCornerController_NextChanged;
		}

		private void MenuCornerController_NextChanged(object sender, EventArgs e)
		{
			this.Visible = this.GetVisible();
		}

		private bool GetVisible()
		{
			Screen editorOverlay = GetTopScreen(this.Menu.Game.EditorOverlay.Layer);
			Screen gameMenu = GetTopScreen(this.Menu.Game.EditorMenuScreen.Layer);

			if (editorOverlay is EditorOverlay && gameMenu == null)
			{
				return true;
			}

			return false;
		}

		protected override void Initialize()
		{
			this.Visible = this.GetVisible();

			// Loaded in Initialize, which the base class calls when the main menu screen's
			// initialization changes.
			this.Sprite = new Sprite(PrinoZaGame.Content.Load<Texture2D>("GameScreen/Common/MenuButton"));
		}

		public override void OnSelected()
		{
			if (!this.Selectable)
			{
				return;
			}

			this.Menu.ScreenManager.RaiseBackPressed();
		}
	}
}
