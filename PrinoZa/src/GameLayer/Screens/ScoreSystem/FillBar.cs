/*
 * A bar control that shows part of a fill texture in proportion to a value from 0 to 1, drawn
 * before the base picture box draw call. Setting Value only flashes the bar. Update moves a
 * trailing lastValue toward Value by 0.01 per call, and each step rebuilds the cropped sprite that
 * Draw uses, as does any change of FillTexture or FillArea. Hit testing uses a circle whose radius
 * scales with the content width.
 */
namespace PrinoZa.GameLayer.Screens.ScoreSystem
{
	using System;
	using DalviLia.Framework.Forms;
	using DalviLia.Framework.Graphics;
	using Microsoft.Xna.Framework;
	using Microsoft.Xna.Framework.Graphics;

	public class FillBar : PictureBox
	{
		#region --Variables--
		/// <summary>
		/// Radius in an 800-wide reference layout; the constructor scales it, so at 480 wide it
		/// becomes 120 * 480 / 800 = 72 pixels.
		/// </summary>
		public const int InBoundsRadius = 120;
		/// <summary>
		/// Static, so each FillBar constructed overwrites it for all bars.
		/// </summary>
		public static float InBoundsRadiusPixels;

		private Sprite currentFillTexture;
		private Rectangle fillArea;
		private Texture2D fillTexture;

		/// <summary>
		/// Value is the target; lastValue trails it and is what the cropped sprite actually shows.
		/// </summary>
		private float value;
		private float lastValue;
		/// <summary>
		/// Set to 1 on each Value change and lowered by 0.1 per Update, so Draw tints between 0.75
		/// and full white.
		/// </summary>
		private float brightness;
		#endregion

		#region --Properties--
		/// <summary>
		/// Gets or sets the fill area of the texture. (the whole texture will be displayed when this rectangle is completely filled, while the part outside this rectangle is trunkated when the Value{0.0 - 1.0} is 0)
		/// </summary>
		public Rectangle FillArea
		{
			get
			{
				return fillArea;
			}

			set
			{
				if (fillArea != value)
				{
					fillArea = value;

					if (this.FillAreaChanged != null)
					{
						this.FillAreaChanged(this, EventArgs.Empty);
					}
				}
			}
		}

		/// <summary>
		/// Texture filling this bar. Only as much of it is displayed as Value says.
		/// </summary>
		public Texture2D FillTexture
		{
			get
			{
				return fillTexture;
			}

			set
			{
				if (fillTexture != value)
				{
					fillTexture = value;

					if (FillTextureChanged != null)
					{
						FillTextureChanged(this, EventArgs.Empty);
					}
				}
			}
		}

		/// <summary>
		/// Value of how much of the FillTexture should be displayed.
		/// </summary>
		public float Value
		{
			get
			{
				return value;
			}
			set
			{
				if (this.value != value)
				{
					this.value = value;

					if (ValueChanged != null)
					{
						ValueChanged(this, EventArgs.Empty);
					}
				}
			}
		}
		#endregion

		#region --Events--
		public event EventHandler FillAreaChanged;
		public event EventHandler FillTextureChanged;
		public event EventHandler ValueChanged;
		#endregion

		#region --Methods--
		public FillBar(ScreenManager screenManager)
			:
			base(screenManager)
		{
			InBoundsRadiusPixels = InBoundsRadius * ScreenManager.ContentResolution.Width / 800f;

			FillTextureChanged += (sender, e) =>
			{
				UpdateCurrentSprite();
			};
			FillAreaChanged += (sender, e) =>
			{
				UpdateCurrentSprite();
			};
			ValueChanged += (sender, e) =>
			{
				brightness = 1f;
			};
		}

		public override bool InBounds(Vector2 vector)
		{
			return vector.Length() < InBoundsRadiusPixels;
		}
		#region -FillTexture-
		private void UpdateCurrentSprite()
		{
			// No sprite exists until a texture is set; a FillArea assigned earlier takes effect
			// when the texture arrives.
			if (FillTexture != null)
			{
				// Crops from the texture's top-left. The width is the margin left of FillArea plus
				// the filled fraction of its width, and the height reaches FillArea's bottom. With
				// FillArea (12, 9, 71, 26) and lastValue 0.5 the source is 47 by 35.
				currentFillTexture = new Sprite(FillTexture, new Rectangle(0, 0, (int)(FillArea.X + FillArea.Width * lastValue), FillArea.Y + FillArea.Height));
			}
		}
		#endregion
		#endregion

		#region --Update--
		public override void Update(GameTime gameTime)
		{
			base.Update(gameTime);

			#region -- Interpolating --
			// Moves in steps of 0.01 per update, so going from 0.3 to 0.5 takes 20 updates; a
			// remainder under 0.01 snaps in the branch below.
			if (Math.Abs(lastValue - Value) >= 0.01f)
			{
				lastValue += (Value > lastValue ? 0.01f : -0.01f);
				UpdateCurrentSprite();
			}
			else if (lastValue != Value)
			{
				lastValue = Value;
				UpdateCurrentSprite();
			}
			#endregion

			#region -- Brightness --
			// The flash only fades while the bar is below full; at Value 1 it stays bright.
			if (brightness > 0 && Value < 1)
			{
				brightness -= 0.1f;
			}
			#endregion
		}
		#endregion

		#region -- Drawing --
		public override void Draw(GameTime gameTime)
		{
			if (currentFillTexture != null)
			{
				// Origin is shifted by the left and top margin; the tint runs from 0.75 up to 1
				// with brightness.
				SpriteBatch.Draw(GlobalTransform, currentFillTexture, Position, null, Color.White * (0.75f + (brightness * 0.25f)), Rotation, Origin - new Vector2(Margin.Left, Margin.Top), Scale, SpriteEffects.None, 0);
			}

			base.Draw(gameTime);
		}
		#endregion
	}
}
