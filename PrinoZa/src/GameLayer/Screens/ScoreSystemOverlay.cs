/*
 * Builds the in-game score overlay: combo, score and multiplier texts, a combo progress strip, a
 * star-score bar and a health bar, laid out on an 800-wide reference scaled to the content width.
 * It listens to the controller's events to refresh these controls and emit popup texts, and
 * tapping the star bar asks the controller to activate star score. When a combo finishes, its
 * score flies to the score box through the adder manager. On arrival DisplayedScore grows, and
 * Update counts the shown score toward it each frame.
 */
namespace PrinoZa.GameLayer.Screens
{
	using global::PrinoZa.GameLayer.Screens.ScoreSystem;
	using System;
	using System.Linq;
	using DalviLia.Framework.Forms;
	using DalviLia.Framework.Graphics;
	using DalviLia.Framework.Input;
	using DalviLia.Framework.Input.Touch;
	using Microsoft.Xna.Framework;
	using Microsoft.Xna.Framework.Graphics;
	using global::PrinoZa.GameLayer.Controllers;
	using Microsoft.Xna.Framework.Content;

	public class ScoreSystemOverlay : ControllerOverlay<ScoreSystemController>
	{
		#region --Variables--
		private TextBox comboLabel;
		private PictureBox comboBar;
		private FillBar healthBar;
		/// <summary>
		/// Score currently written in ScoreBox; it trails DisplayedScore in Update.
		/// </summary>
		private int lastScore;
		private StringBox multiplierBox;
		private ScoreAdderManager scoreAdderManager;
		private TextBox scoreLabel;
		private FillBar starScoreBar;
		private Texture2D top;
		/// <summary>
		/// Limits the ready popup to once per charge; cleared when star score activates.
		/// </summary>
		private bool starScoreReadyShowed;
		#endregion

		#region --Properties--
		/// <summary>
		/// The score that has been added by finished score adders.
		/// </summary>
		public int DisplayedScore
		{
			get;
			private set;
		}

		/// <summary>
		/// Displays the combo score.
		/// </summary>
		public StringBox ComboBox
		{
			get;
			private set;
		}

		/// <summary>
		/// Displays the score.
		/// </summary>
		public StringBox ScoreBox
		{
			get;
			private set;
		}
		#endregion

		#region --Methods--
		public ScoreSystemOverlay(ScoreSystemController controller, Layer layer)
			:
			base(controller, layer)
		{
			Selectable = false;

			this.NormalAnimation = new ScreenAnimation(this);
			this.BackstackAnimation = new ScreenAnimation(this, true);

			comboLabel = new TextBox(this.ScreenManager);
			comboLabel.Text = "combo";
			this.Controls.Add(comboLabel);

			scoreLabel = new TextBox(this.ScreenManager);
			scoreLabel.HorizontalAlignment = DalviLia.Framework.Forms.HorizontalAlignment.Right;
			scoreLabel.Text = "score";
			this.Controls.Add(scoreLabel);

			multiplierBox = new StringBox(this.ScreenManager);
			multiplierBox.HorizontalAlignment = DalviLia.Framework.Forms.HorizontalAlignment.Right;
			this.Controls.Add(multiplierBox);

			ComboBox = new StringBox(this.ScreenManager);
			this.Controls.Add(ComboBox);

			ScoreBox = new StringBox(this.ScreenManager);
			ScoreBox.HorizontalAlignment = DalviLia.Framework.Forms.HorizontalAlignment.Right;
			this.Controls.Add(ScoreBox);

			comboBar = new PictureBox(this.ScreenManager);
			this.Controls.Add(comboBar);

			starScoreBar = new FillBar(this.ScreenManager);
			// Made selectable so that it receives the tap gesture.
			starScoreBar.Selectable = true;
			starScoreBar.Tap += StarScoreBar_Tap;
			this.Controls.Add(starScoreBar);

			healthBar = new FillBar(this.ScreenManager);
			healthBar.HorizontalAlignment = DalviLia.Framework.Forms.HorizontalAlignment.Right;
			this.Controls.Add(healthBar);

			scoreAdderManager = new ScoreAdderManager(this);
			scoreAdderManager.Finished += (sender, e) =>
			{
				DisplayedScore += e.Score;
			};
			this.Controls.Add(scoreAdderManager);

			Controller.ComboChanged += ScoreSystem_ComboChanged;
			Controller.ScoreChanged += ScoreSystem_ScoreChanged;
			Controller.MultiplierChanged += ScoreSystem_MultiplierChanged;
			Controller.ConsecutiveChanged += ScoreSystem_ConsecutiveChanged;
			Controller.HealthChanged += ScoreSystem_HealthChanged;
			Controller.StarScoreChanged += ScoreSystem_StarScoreChanged;
			Controller.StarScoreActiveChanged += ScoreSystem_StarScoreActiveChanged;
			Controller.ComboFinished += ScoreSystem_ComboFinished;
			// Refreshes the combo and multiplier texts when initialization changes, before any
			// controller event has arrived.
			InitializedChanged += ScoreSystem_ComboChanged;
			InitializedChanged += ScoreSystem_MultiplierChanged;
		}

		public override void Initialize()
		{
			base.Initialize();

			// Positions below use an 800-wide layout. At 480 wide the factor is 0.6, so the score
			// box sits at (471, 10.2).
			float scaleFactor = ScreenManager.ContentResolution.Width / 800f;

			comboLabel.Position = new Vector2(18, 52) * scaleFactor;
			scoreLabel.Position = new Vector2(800 - 15, 52) * scaleFactor;
			multiplierBox.Position = new Vector2(52, 17) * scaleFactor;
			ComboBox.Position = new Vector2(52, 17) * scaleFactor;
			ScoreBox.Position = new Vector2(800 - 15, 17) * scaleFactor;
			starScoreBar.Position = new Vector2(10, 75) * scaleFactor;
			// FillArea is the part of the bar texture that fills, inside its frame; setting it
			// rebuilds the fill sprite once a texture is loaded.
			starScoreBar.FillArea = new Rectangle((int)(12 * scaleFactor), (int)(9 * scaleFactor), (int)(71 * scaleFactor), (int)(26 * scaleFactor));

			healthBar.Position = new Vector2(800 - 10, 75) * scaleFactor;
			healthBar.FillArea = new Rectangle((int)(12 * scaleFactor), (int)(9 * scaleFactor), (int)(71 * scaleFactor), (int)(26 * scaleFactor));

			// Writes the controller's current score into the box at once, without counting up.
			ScoreBox.String.Replace(Controller.Score);
		}

		protected override void LoadContent()
		{
			base.LoadContent();

			top = Game.Content.Load<Texture2D>("GameScreen/ScoreSystem/Top");
			// The combo strip starts by showing one tenth of the Top texture.
			comboBar.BackgroundImage = new Sprite(top, new Rectangle(0, 0, top.Width / 10, top.Height));
			comboLabel.Font = Game.Content.Load<SpriteFont>("Fonts/Medium");
			ComboBox.Font = Game.Content.Load<SpriteFont>("Fonts/Large");
			scoreLabel.Font = Game.Content.Load<SpriteFont>("Fonts/Medium");
			ScoreBox.Font = Game.Content.Load<SpriteFont>("Fonts/Large");
			multiplierBox.Font = Game.Content.Load<SpriteFont>("Fonts/Large");

			starScoreBar.BackgroundImage = new Sprite(Game.Content.Load<Texture2D>("GameScreen/ScoreSystem/StarBar"));
			starScoreBar.FillTexture = Game.Content.Load<Texture2D>("GameScreen/ScoreSystem/StarBarInside");

			healthBar.BackgroundImage = new Sprite(Game.Content.Load<Texture2D>("GameScreen/ScoreSystem/HealthBar"));
			healthBar.FillTexture = Game.Content.Load<Texture2D>("GameScreen/ScoreSystem/HealthBarInside");
		}
		#endregion

		#region --Picture Methods--
		private void StarScoreBar_Tap(object sender, GestureEventArgs e)
		{
			Controller.ActivateStarScore();
		}
		#endregion

		#region --ScoreSystem Methods--
		private void ScoreSystem_ComboChanged(object sender, EventArgs e)
		{
			ComboBox.String.Replace(Controller.Combo);
		}
		private void ScoreSystem_ScoreChanged(object sender, EventArgs eventArgs)
		{
			// Only a reset to zero is handled here; other score changes reach the display through
			// finished adders.
			if (Controller.Score == 0)
			{
				DisplayedScore = 0;
				this.scoreAdderManager.Reset();
			}
		}
		private void ScoreSystem_MultiplierChanged(object sender, EventArgs e)
		{
			multiplierBox.String.Replace(Controller.Multiplier);
			// Produces text such as "3x"; the popup is raised only above 1x.
			multiplierBox.String.Concat('x');

			if (Controller.Multiplier > 1)
			{
				Controller.Game.PopupController.Emit(Controller.Multiplier + "x");
			}
		}
		private void ScoreSystem_ConsecutiveChanged(object sender, EventArgs e)
		{
			// Popups fire at exactly 50, 100 and 200 consecutive hits.
			switch (Controller.Consecutive)
			{
				case 50:
					Controller.Game.PopupController.Emit("Awesome!");
					break;

				case 100:
					Controller.Game.PopupController.Emit("Spectacular!");
					break;

				case 200:
					Controller.Game.PopupController.Emit("Unbelievable!");
					break;
			}


			if (Controller.Consecutive <= 10 * Controller.DifficultySettings.MaxMultiplier)
			{
				// The strip cycles through tenths of the texture every ten consecutive hits. At
				// exactly ten times the maximum multiplier it shows in full, and above that it
				// stops changing. With MaxMultiplier 4, a count of 23 gives part 3, or four
				// tenths, and 40 gives the full width.
				int part = Controller.Consecutive == 10 * Controller.DifficultySettings.MaxMultiplier ? 9 : Controller.Consecutive % 10;
				comboBar.BackgroundImage = new Sprite(top, new Rectangle(0, 0, top.Width / 10 * (part + 1), top.Height));
			}
		}
		private void ScoreSystem_HealthChanged(object sender, EventArgs eventArgs)
		{
			healthBar.Value = Controller.Health;
		}
		private void ScoreSystem_StarScoreChanged(object sender, EventArgs e)
		{
			if (!Controller.StarScoreActive)
			{
				// Ready is announced once when the charge reaches half. Full is raised at exactly
				// 1 only after Ready was shown, since a jump straight to 1 takes the first branch.
				if (Controller.StarScore >= 0.5f && !starScoreReadyShowed)
				{
					Controller.Game.PopupController.Emit("Star Score Ready!");
					starScoreReadyShowed = true;
				}
				else if (Controller.StarScore == 1)
				{
					Controller.Game.PopupController.Emit("Star Score Full!");
				}
			}

			starScoreBar.Value = Controller.StarScore;
		}
		private void ScoreSystem_StarScoreActiveChanged(object sender, EventArgs e)
		{
			if (Controller.StarScoreActive)
			{
				starScoreReadyShowed = false;
				Controller.Game.PopupController.Emit("Star Score!");
				// Changing FillTexture rebuilds the health bar's sprite through its change event,
				// so the swap shows at once.
				healthBar.FillTexture = Game.Content.Load<Texture2D>("GameScreen/ScoreSystem/StarBarInside");
			}
			else
			{
				healthBar.FillTexture = Game.Content.Load<Texture2D>("GameScreen/ScoreSystem/HealthBarInside");
			}

			// Turns the end zone's star score feedback on or off together with the active state.
			Controller.Background.EndZoneScreen.StarScoreFeedback.Enabled = Controller.StarScoreActive;
		}
		private void ScoreSystem_ComboFinished(object sender, ComboFinishedEventArgs comboFinishedEventArgs)
		{
			if (comboFinishedEventArgs.Score > 0)
			{
				this.scoreAdderManager.Play(comboFinishedEventArgs.Score);
				// Hides the combo number; Update fades it back in at 0.05 per frame, which takes
				// about 20 frames.
				ComboBox.Opacity = 0;
			}
		}
		#endregion

		#region --Update--
		public override void Update(GameTime gameTime)
		{
			base.Update(gameTime);

			// Polls the star score state every frame.
			Controller.CheckStarScoreActive();

			#region Score Interpolation
			if (DisplayedScore != lastScore)
			{
				// Gaps under 100 snap. Larger gaps close by the difference divided by the frame's
				// milliseconds, times two, in integer math: a gap of 1000 in a 16 ms frame adds
				// 1000 / 16 * 2 = 124.
				if (Math.Abs(DisplayedScore - lastScore) < 100)
				{
					lastScore = DisplayedScore;
				}
				else
				{
					TimeSpan timeSpan = gameTime.ElapsedGameTime;

					// Skips frames reported as 0 ms, which would otherwise divide by zero.
					if (timeSpan.Milliseconds > 0)
					{
						this.lastScore += (DisplayedScore - lastScore) / gameTime.ElapsedGameTime.Milliseconds * 2;
					}
				}

				ScoreBox.String.Replace(lastScore);
			}
			#endregion

			#region Combo Animation
			if (ComboBox.Opacity < 1)
			{
				ComboBox.Opacity += 0.05f;
			}
			#endregion
		}
		#endregion
	}
}
