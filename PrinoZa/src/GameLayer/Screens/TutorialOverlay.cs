/*
 * Shows the current tutorial section's instruction elements as an overlay that slides in and out
 * of view. When the controller reports a new section, the overlay first slides out. Once it is
 * out, ShowNext loads that section's pictures into a private ContentManager and slides the overlay
 * back in. Each frame, Update asks the current section for its state and reports a finish or
 * failure to the controller. Draw renders pictures, which may pulse along scale keyframes, and
 * boxed text, all faded by the slide interpolation.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using PrinoZa.GameLayer.Controllers;
using PrinoZa.MenuLayer;
using PrinoZa.Tutorials.Instruction;
using PrinoZa.Tutorials.Section;
using DalviLia.Framework.Forms;

namespace PrinoZa.GameLayer.Screens
{
	public class TutorialOverlay : ControllerOverlay<TutorialController>
	{
		/// <summary>
		/// Moves the overlay between InPosition and OutPosition. Its Interpolation also serves as
		/// the opacity factor for everything drawn.
		/// </summary>
		private MovingBehavior movingBehavior;

		/// <summary>
		/// The section waiting to be shown. Non-null means a switch is pending until the slide-out
		/// ends, and ShowNext clears it.
		/// </summary>
		private Section nextSection;

		public ContentManager Content
		{
			get;
			private set;
		}

		/// <summary>
		/// The elements currently drawn. ShowNext replaces the whole list.
		/// </summary>
		private List<InstructionElement> instructionElements = new List<InstructionElement>();

		private SpriteFont font;

		public TutorialOverlay(TutorialController controller, Layer layer) : base(controller, layer)
		{
			// A separate ContentManager, so each section's textures can be unloaded without
			// touching the game's shared content, such as the font.
			Content = new ContentManager(base.Game.Services);
			Content.RootDirectory = base.Game.Content.RootDirectory;
			movingBehavior = new MovingBehavior(this);
			movingBehavior.Duration = TimeSpan.FromMilliseconds(350.0);
			movingBehavior.StateChanged += MovingBehavior_StateChanged;
			base.Controls.Add(movingBehavior);
			base.Controller.CurrentSectionChanged += Controller_CurrentSectionChanged;
		}

		private void MovingBehavior_StateChanged(object sender, EventArgs e)
		{
			// ShowNext runs only once the slide-out has reached Out. The null check keeps other
			// state changes, such as reaching In, from reloading.
			if (movingBehavior.State == State.Out && nextSection != null)
			{
				ShowNext();
			}
		}

		private void Controller_CurrentSectionChanged(object sender, EventArgs e)
		{
			nextSection = base.Controller.CurrentSection;
			// A visible or appearing overlay is hidden first, and the state handler shows the
			// pending section when it reaches Out. If the overlay is already out, the section is
			// shown at once. In any other state, the section waits for the state to become Out.
			if (movingBehavior.State == State.In || movingBehavior.State == State.Appearing)
			{
				movingBehavior.Hide();
			}
			else if (movingBehavior.State == State.Out)
			{
				ShowNext();
			}
		}

		private void ShowNext()
		{
			instructionElements.Clear();
			// Clearing the list together with Unload means Draw never uses a texture that has been
			// released.
			Content.Unload();
			for (int i = 0; i < nextSection.InstructionElements.Count; i++)
			{
				if (nextSection.InstructionElements[i] is PictureInstructionElement)
				{
					PictureInstructionElement pictureInstructionElement = (PictureInstructionElement)(object)nextSection.InstructionElements[i];
					// Loads the texture by the asset name in Texture and stores it in Texture2D,
					// which Draw uses.
					pictureInstructionElement.Texture2D = Content.Load<Texture2D>(pictureInstructionElement.Texture);
				}
				instructionElements.Add(nextSection.InstructionElements[i]);
			}
			// Clears the pending section before Show, so the later state change to In does not
			// trigger another load.
			nextSection = null;
			movingBehavior.Show();
		}

		public override void Initialize()
		{
			base.Initialize();
			movingBehavior.InPosition = Vector2.Zero;
		}

		protected override void OnResolutionChanged()
		{
			base.OnResolutionChanged();
			// The out position is one screen height below the in position, so the overlay slides
			// off the bottom. It is recomputed whenever the resolution changes.
			movingBehavior.OutPosition = new Vector2(0f, base.ScreenManager.Resolution.Height);
		}

		protected override void LoadContent()
		{
			base.LoadContent();
			// Loaded from the game's shared content, so Content.Unload in ShowNext leaves it
			// alone.
			font = base.Game.Content.Load<SpriteFont>("Fonts/Medium");
		}

		public override void Update(GameTime gameTime)
		{
			base.Update(gameTime);
			if (base.Controller.CurrentSection != null)
			{
				// Only Finished and Failed are acted on. Any other state leaves the section
				// running.
				switch (base.Controller.CurrentSection.CheckState())
				{
				case SectionState.Finished:
					base.Controller.OnSectionFinished();
					break;
				case SectionState.Failed:
					base.Controller.OnSectionFailed();
					break;
				}
			}
		}

		public override void Draw(GameTime gameTime)
		{
			base.Draw(gameTime);
			for (int i = 0; i < instructionElements.Count; i++)
			{
				// The slide interpolation becomes the alpha factor for this element.
				float num = movingBehavior.Interpolation;
				if (instructionElements[i] is PictureInstructionElement)
				{
					PictureInstructionElement pictureInstructionElement = (PictureInstructionElement)(object)instructionElements[i];
					float scale = 1f;
					if (instructionElements[i] is DrumInstructionElement)
					{
						DrumInstructionElement drumInstructionElement = (DrumInstructionElement)(object)instructionElements[i];
						int num2 = 0;
						// Finds the last keyframe before the play position, checking only indices
						// 1 to Count-2 so that num2 + 1 stays valid. For example, with Times 0s,
						// 1s, 2s, 3s and a play position of 1.5s, num2 is 1 and the segment runs
						// from 1s to 2s.
						for (int j = 1; j < drumInstructionElement.Times.Count - 1; j++)
						{
							if (drumInstructionElement.Times[j] < base.Controller.Game.PlayPosition)
							{
								num2 = j;
							}
						}
						// Hermite with zero tangents eases smoothly from Scales[num2] to
						// Scales[num2+1]. The parameter is the fraction of the segment already
						// elapsed: 0.5 in the example above.
						scale = MathHelper.Hermite(drumInstructionElement.Scales[num2], 0f, drumInstructionElement.Scales[num2 + 1], 0f, (float)((base.Controller.Game.PlayPosition - drumInstructionElement.Times[num2]).TotalSeconds / (drumInstructionElement.Times[num2 + 1] - drumInstructionElement.Times[num2]).TotalSeconds));
					}
					else if (instructionElements[i] is ScalingInstructionElement)
					{
						ScalingInstructionElement scalingInstructionElement = (ScalingInstructionElement)(object)instructionElements[i];
						// This element keeps its own clock, which wraps at the last keyframe so
						// the pulse loops. With a last time of 2s, an elapsed time of 2.1s becomes
						// 0.1s.
						scalingInstructionElement.ElapsedTime += gameTime.ElapsedGameTime;
						if (scalingInstructionElement.ElapsedTime > scalingInstructionElement.Times[scalingInstructionElement.Times.Count - 1])
						{
							scalingInstructionElement.ElapsedTime -= scalingInstructionElement.Times[scalingInstructionElement.Times.Count - 1];
						}
						int num3 = 0;
						for (int k = 1; k < scalingInstructionElement.Times.Count - 1; k++)
						{
							if (scalingInstructionElement.Times[k] < scalingInstructionElement.ElapsedTime)
							{
								num3 = k;
							}
						}
						scale = MathHelper.Hermite(scalingInstructionElement.Scales[num3], 0f, scalingInstructionElement.Scales[num3 + 1], 0f, (float)((scalingInstructionElement.ElapsedTime - scalingInstructionElement.Times[num3]).TotalSeconds / (scalingInstructionElement.Times[num3 + 1] - scalingInstructionElement.Times[num3]).TotalSeconds));
					}
					num *= pictureInstructionElement.Opacity;
					// Position is a fraction of the screen size. The origin is the texture's
					// centre, so the picture is centred on that point and rotates about it.
					SpriteBatchExtensions.Draw(base.SpriteBatch, base.GlobalTransform, pictureInstructionElement.Texture2D, new Vector2(pictureInstructionElement.Position.X * base.ScreenManager.Resolution.Width, pictureInstructionElement.Position.Y * base.ScreenManager.Resolution.Height), null, base.Color * num, pictureInstructionElement.Rotation, new Vector2(pictureInstructionElement.Texture2D.Width, pictureInstructionElement.Texture2D.Height) / 2f, scale, SpriteEffects.None, 0f);
				}
				else if (instructionElements[i] is TextInstructionElement)
				{
					TextInstructionElement textInstructionElement = (TextInstructionElement)(object)instructionElements[i];
					Vector2 vector = font.MeasureString(textInstructionElement.Text);
					Vector2 position = new Vector2(textInstructionElement.Position.X * base.ScreenManager.Resolution.Width, textInstructionElement.Position.Y * base.ScreenManager.Resolution.Height);
					// The outer box is the text size plus spacing on each side, and the inner box
					// is the margin smaller on each side. With 100x20 text, spacing 10 and margin
					// 2, these give 120x40 and 116x36.
					Rectangle destinationRectangle = new Rectangle(0, 0, (int)(vector.X + 2f * (float)Menu.SpacingPixels), (int)(vector.Y + 2f * (float)Menu.SpacingPixels));
					Rectangle destinationRectangle2 = new Rectangle(0, 0, (int)((float)destinationRectangle.Width - 2f * (float)Menu.MarginPixels), (int)((float)destinationRectangle.Height - 2f * (float)Menu.MarginPixels));
					// A 55% black backdrop, centred on the position through a half-size origin.
					SpriteBatchExtensions.Draw(base.SpriteBatch, base.GlobalTransform, Bar.Texture, position, destinationRectangle, Color.Black * 0.55f * num, 0f, new Vector2((float)destinationRectangle.Width / 2f, (float)destinationRectangle.Height / 2f), 1f, SpriteEffects.None, 0f);
					// The inner panel's colour comes from the text's hash, so within one run the
					// same text always gets the same colour.
					SpriteBatchExtensions.Draw(base.SpriteBatch, base.GlobalTransform, Bar.Texture, position, destinationRectangle2, ColorCollection.GetBackgroundColor(textInstructionElement.Text.GetHashCode()) * 0.85f * num, 0f, new Vector2((float)destinationRectangle2.Width / 2f, (float)destinationRectangle2.Height / 2f), 1f, SpriteEffects.None, 0f);
					// The text is drawn last, on top, centred on the same point.
					SpriteBatchExtensions.DrawString(base.SpriteBatch, base.GlobalTransform, font, textInstructionElement.Text, position, base.Color * num, 0f, new Vector2(vector.X, vector.Y) / 2f, 1f, SpriteEffects.None, 0f);
				}
			}
		}
	}
}
