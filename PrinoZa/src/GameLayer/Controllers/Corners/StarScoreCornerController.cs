/*
 * Right-aligned star score button corner, shown only while a ScoreSystemOverlay is top of its
 * layer and the score system reports star score as activatable. Selecting it activates star score.
 */
using Microsoft.Xna.Framework.Graphics;
using PrinoZa.GameLayer.Screens;
using PrinoZa.MenuLayer.Controllers.Corners;
using System;
using DalviLia.Framework.Forms;
using DalviLia.Framework.Graphics;

namespace PrinoZa.GameLayer.Controllers.Corners
{
	public class StarScoreCornerController : SpriteCornerController
	{
		public StarScoreCornerController(Game game) : base(game.Menu)
		{
			this.HorizontalAlignment = HorizontalAlignment.Right;

			// Star score changes, layer changes and game state changes all re-evaluate visibility,
			// so the button hides once star score stops being activatable.
			game.ScoreSystemController.StarScoreChanged += this.ScoreSystemOverlay_StarScoreChanged;
			game.ScoreSystemOverlay.Layer.NextChanged += this.ScoreSystemOverlay_StarScoreChanged;
			game.ScoreSystemOverlay.Layer.CurrentChanged += this.ScoreSystemOverlay_StarScoreChanged;
			game.GameStateChanged += this.ScoreSystemOverlay_StarScoreChanged;
		}

		private void ScoreSystemOverlay_StarScoreChanged(object sender, EventArgs e)
		{
			this.Visible = this.GetVisible();
		}

		private bool GetVisible()
		{
			Screen scoreSystemOverlay = GetTopScreen(this.Menu.Game.ScoreSystemOverlay.Layer);

			if (scoreSystemOverlay is ScoreSystemOverlay && this.Menu.Game.ScoreSystemController.StarScoreActivateable)
			{
				return true;
			}

			return false;
		}

		protected override void Initialize()
		{
			this.Visible = this.GetVisible();

			this.Sprite = new Sprite(PrinoZaGame.Content.Load<Texture2D>("GameScreen/Common/StarScoreButton"));
		}

		public override void OnSelected()
		{
			// Selectable equals Visible, so a hidden button ignores selection.
			if (!this.Selectable)
			{
				return;
			}

			this.Menu.Game.ScoreSystemController.ActivateStarScore();
		}
	}
}
