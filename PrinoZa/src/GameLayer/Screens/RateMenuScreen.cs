/*
 * Shows a rating dialog: a dark translucent panel holding a title, five grey star backs that take
 * taps, five hidden front stars, a hint, and Close and Submit buttons. Tapping the nth star sets
 * SelectedRating to n. Controller changes are deferred to the update phase, where fronts 1 through
 * the rating are shown and Submit appears once the rating is above zero. Close, back and taps on
 * the panel go back; Submit goes back only if the controller's async submit returns true.
 * Initialize lays everything out, scaled from an 800-pixel content width.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using PrinoZa.GameLayer.Controllers;
using PrinoZa.Grid.Views;
using PrinoZa.MenuLayer;
using PrinoZa.MenuLayer.Screens;
using DalviLia.Framework.Forms;
using DalviLia.Framework.Graphics;
using DalviLia.Framework.Input.Touch;
using DalviLia.Framework.Threading;

namespace PrinoZa.GameLayer.Screens
{
	public class RateMenuScreen : ControllerScreen<RateMenuController>
	{
		private Bar background;
		private Bar titleBackground;
		private TextBox titleTextBox;
		/// <summary>
		/// Parallel to ratingBacks: index i in both lists is the same star. Each front sits at its
		/// back's position.
		/// </summary>
		private List<PictureBox> ratingFronts;
		private List<PictureBox> ratingBacks;
		private TextBox hintTextBox;
		private ButtonItem submitButton;
		private ButtonItem closeButton;

		public RateMenuScreen(RateMenuController controller, Layer layer) : base(controller, layer)
		{
			NormalAnimation = new FadeAnimation(this, false);
			BackstackAnimation = new FadeAnimation(this, true);

			background = new Bar(ScreenManager);
			background.TintColor = Color.Black;
			background.Opacity = 0.85f;
			background.HorizontalAlignment = HorizontalAlignment.Center;
			background.VerticalAlignment = VerticalAlignment.Center;
			background.Selectable = true;
			background.Tap += Background_Tap;
			Controls.Add(background);

			titleBackground = new Bar(ScreenManager);
			titleBackground.TintColor = ColorCollection.GetBackgroundColor(10);
			// The title bar and every later control are children of the panel, and Initialize
			// sizes them from the panel's own size.
			background.Controls.Add(titleBackground);

			titleTextBox = new TextBox(ScreenManager);
			titleTextBox.Text = "Rate sheet";
			background.Controls.Add(titleTextBox);

			ratingBacks = new List<PictureBox>();
			ratingFronts = new List<PictureBox>();
			for (int i = 0; i < 5; i++)
			{
				var ratingBack = new PictureBox(ScreenManager);
				ratingBack.TintColor = Color.Gray;
				ratingBack.Selectable = true;
				ratingBack.Tap += RatingBack_Tap;
				ratingBacks.Add(ratingBack);
				background.Controls.Add(ratingBack);

				var ratingFront = new PictureBox(ScreenManager);
				// Stays hidden until the selected rating reaches this star.
				ratingFront.Visible = false;
				ratingFronts.Add(ratingFront);
				background.Controls.Add(ratingFront);
			}

			hintTextBox = new TextBox(ScreenManager);
			hintTextBox.HorizontalAlignment = HorizontalAlignment.Center;
			hintTextBox.VerticalAlignment = VerticalAlignment.Center;
			hintTextBox.Text = "Tap a star to rate";
			background.Controls.Add(hintTextBox);

			closeButton = new ButtonItem();
			closeButton.VerticalAlignment = VerticalAlignment.Bottom;
			closeButton.FillColor = ColorCollection.GetBackgroundColor(0);
			closeButton.Label = "Close";
			closeButton.Tap += CloseButton_Tap;
			background.Controls.Add(closeButton);

			submitButton = new ButtonItem();
			submitButton.VerticalAlignment = VerticalAlignment.Bottom;
			submitButton.FillColor = ColorCollection.GetBackgroundColor(5);
			submitButton.Label = "Submit";
			// Hidden until a rating above zero is chosen.
			submitButton.Visible = false;
			submitButton.Tap += SubmitButton_Tap;
			background.Controls.Add(submitButton);

			Controller.PropertyChanged += Controller_PropertyChanged;
			// Refreshes once on initialization, so stars and Submit match a rating set before the
			// screen was ready.
			InitializedChanged += Screen_InitializedChanged;
			// Routed through the virtual OnBackPressed, so Close, panel taps and the back key
			// share one overridable path.
			BackPressed += delegate { OnBackPressed(); };
		}

		private void RateMenuController_PropertyChanged()
		{
			// With no sheet description, nothing is updated, and stars and Submit keep their
			// previous state.
			if(Controller.SheetDescription == null)
				return;

			for (int i = 0; i < 5; i++)
			{
				// Shows fronts 0 to rating-1. For example, rating 3 shows the first three stars,
				// and rating 0 hides them all.
				ratingFronts[i].Visible = (i < Controller.SelectedRating);
			}

			submitButton.Visible = Controller.SelectedRating > 0;
		}

		protected virtual void OnBackPressed()
		{
			NavigatePrevious();
		}

		private async void SubmitButton_Tap(object sender, EventArgs e)
		{
			// Submit stays open when the controller returns false. This path uses
			// Layer.NavigatePrevious rather than the screen's own NavigatePrevious.
			bool canUserRate = await Controller.OnSubmitSelected ();

			if (canUserRate)
			{
				Layer.NavigatePrevious();
			}
		}

		private void CloseButton_Tap(object sender, EventArgs e)
		{
			OnBackPressed();
		}

		private void RatingBack_Tap(object sender, EventArgs e)
		{
			// IndexOf is zero-based, so the fifth star gives rating 5. A sender not in the list
			// gives -1, which becomes rating 0.
			Controller.SelectedRating = ratingBacks.IndexOf (sender as PictureBox) + 1;
		}

		protected override void OnResolutionChanged()
		{
			base.OnResolutionChanged ();
			background.Position = new Vector2(ScreenManager.Resolution.Width * 0.5f, ScreenManager.Resolution.Height * 0.5f);
		}
		public override void Initialize()
		{
			base.Initialize();

			// The scale is relative to an 800-pixel content width. For example, a width of 1280
			// gives s = 1.6 and a panel of 704 × 448.
			float s = (float)ScreenManager.ContentResolution.Width / 800;
			background.Size = (DalviLia.Framework.Forms.Size)new Vector2((float)(440 * s), (float)(280 * s));

			// The title bar spans the panel less one margin on each side, and its height is 50 ×
			// s.
			titleBackground.Size = (DalviLia.Framework.Forms.Size)new Vector2((int)(background.Size.Width - 2 * Menu.MarginPixels), 50 * s);
			titleBackground.Position = new Vector2(Menu.MarginPixels, Menu.MarginPixels);
			titleTextBox.Position = new Vector2(Menu.SpacingPixels, Menu.SpacingPixels);

			for (int i = 0; i < ratingBacks.Count; i++) 	
			{
				// Stars start at 4%, 22%, 40%, 58% and 76% of the panel width, 30% down. For
				// example, a panel 440 wide gives X values of 17.6, 96.8, 176, 255.2 and 334.4.
				ratingBacks[i].Position = new Vector2(background.Size.Width * (0.04f + 0.18f * i), background.Size.Height * 0.30f);
				ratingFronts[i].Position = ratingBacks[i].Position;
			}

			hintTextBox.Position = new Vector2(background.Size.Width * 0.5f, background.Size.Height * 0.65f);

			var size = titleBackground.Size;
			// The two buttons split the title-bar width less one spacing. For example, a width of
			// 400 with spacing 10 gives 195 each, and Submit starts 205 to the right of Close.
			int submitWidth = (int)((size.Width - Menu.SpacingPixels) / 2f);
			closeButton.Size = new DalviLia.Framework.Forms.Size(submitWidth, (int)(50 * s));
			// Y is one margin above the panel's bottom, matching the buttons' Bottom alignment.
			closeButton.Position = new Vector2(Menu.MarginPixels, background.Size.Height - Menu.MarginPixels);

			this.submitButton.Size = closeButton.Size;
			this.submitButton.Position = new Vector2(closeButton.Position.X + submitWidth + Menu.SpacingPixels, closeButton.Position.Y);
		}

		protected override void LoadContent()
		{
			base.LoadContent ();
			titleTextBox.Font = Game.Content.Load<SpriteFont>("Fonts/Medium");
			hintTextBox.Font = Game.Content.Load<SpriteFont>("Fonts/Medium");

			for (int i = 0; i < ratingBacks.Count; i++)
			{
				ratingBacks[i].BackgroundImage = new Sprite(Game.Content.Load<Texture2D>("GameScreen/RateMenu/RateStar"));
				ratingFronts[i].BackgroundImage = new Sprite (Game.Content.Load<Texture2D>("GameScreen/RateMenu/RateStar"));
			}

			submitButton.Font = Game.Content.Load<SpriteFont>("Fonts/Medium");
			closeButton.Font = Game.Content.Load<SpriteFont>("Fonts/Medium");
		}

		public override void Draw(GameTime gameTime)
		{
			// The fade is drawn before the controls, so the dialog renders over it.
			this.Controller.Background.EndZoneScreen.DrawFade (this);
			base.Draw(gameTime);
		}

		private void Screen_InitializedChanged(object sender, EventArgs args)
		{
			RateMenuController_PropertyChanged();
		}

		private void Controller_PropertyChanged(object sender, EventArgs args)
		{
			// Defers the refresh to the dispatcher's update phase, so controls are not changed
			// inside the event.
			Dispatcher.BeginInvoke(DispatcherType.Update, new Action(RateMenuController_PropertyChanged));
		}

		private void Background_Tap(object sender, EventArgs args)
		{
			OnBackPressed();
		}
	}
}
