/*
 * Holds a control's drawing state and draws the control tree. DrawControl sets the incoming global
 * matrix, calls Draw, and derives the child matrix from the control's own Transform. It then draws
 * each visible child with that matrix, so transforms compose down the tree. A control with an
 * Effect restarts the shared SpriteBatch with that effect around itself and its subtree, then
 * restarts it without one.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace DalviLia.Framework.Forms
{
	partial class Control
	{
		public GraphicsDevice GraphicsDevice { get { return Game.GraphicsDevice; } }
		public SpriteBatch SpriteBatch { get { return ScreenManager.SpriteBatch; } }

		private Effect effect;
		public Effect Effect
		{
			get { return effect; }
			set
			{
				if (effect != value)
				{
					effect = value;
					if (EffectChanged != null) EffectChanged(this, EventArgs.Empty);
				}
			}
		}
		public event EventHandler EffectChanged;

		private SpriteFont font;
		public SpriteFont Font
		{
			get { return font; }
			set
			{
				if (font != value)
				{
					font = value;
					if (FontChanged != null) FontChanged(this, EventArgs.Empty);
				}
			}
		}
		public event EventHandler FontChanged;

		private Color tintColor = Color.White;
		public Color TintColor
		{
			get { return tintColor; }
			set
			{
				if (tintColor != value)
				{
					tintColor = value;
					if (TintColorChanged != null) TintColorChanged(this, EventArgs.Empty);
				}
			}
		}
		public event EventHandler TintColorChanged;

		private float opacity = 1f;
		public float Opacity
		{
			get { return opacity; }
			set
			{
				// Values outside 0..1 are clamped first, so setting 2 while opacity is already 1
				// raises no event.
				value = MathHelper.Clamp(value, 0f, 1f);
				if (opacity != value)
				{
					opacity = value;
					if (OpacityChanged != null) OpacityChanged(this, EventArgs.Empty);
				}
			}
		}
		public event EventHandler OpacityChanged;

		public Color Color
		{
			// Multiplying a Color by a float scales every channel, alpha included, which gives the
			// premultiplied colour that AlphaBlend expects; opacity 0.5 halves each channel of the
			// tint.
			get { return TintColor * opacity; }
		}

		[Obsolete("DrawOrder is not supported any longer.")]
		public int DrawOrder
		{
			get { throw new NotSupportedException(); }
			set { throw new NotSupportedException(); }
		}

		private bool visible = true;
		public bool Visible
		{
			get { return visible; }
			set
			{
				if (visible != value)
				{
					visible = value;
					if (VisibleChanged != null) VisibleChanged(this, EventArgs.Empty);
				}
			}
		}
		public event EventHandler<EventArgs> DrawOrderChanged;
		public event EventHandler<EventArgs> VisibleChanged;

		public virtual void Draw(GameTime gameTime)
		{
		}

		public void Render(Matrix globalTransform)
		{
			// Pre-multiplying by the inverse of Transform cancels the control's own transform, so
			// children get Transform * Inverse(Transform) * globalTransform, which is just the
			// given matrix. Passing render=true makes DrawControl restore the saved matrices
			// afterwards.
			DrawControl(new GameTime(), Matrix.Invert(Transform) * globalTransform, true);
		}

		internal void DrawControl(GameTime gameTime, Matrix globalTransform, bool render)
		{
			if (Effect != null)
			{
                // The SpriteBatch must already be begun here; it is restarted so that this control
                // and its children draw through Effect.
                SpriteBatch.End();
                SpriteBatch.Begin(Microsoft.Xna.Framework.Graphics.SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, DepthStencilState.None, GraphicsDevice.RasterizerState, Effect);
            }

			Matrix parentGlobalTransform = this.globalTransform;
			Matrix parentClientTransform = clientTransform;

			this.globalTransform = globalTransform;
			// Draw runs before clientTransform is recomputed below, so during Draw,
			// ClientTransform still holds the value from the previous pass.
			Draw(gameTime);

			clientTransform = Transform * this.globalTransform;

			for (int i = 0; i < Controls.innerList.Count; i++)
				if (Controls.innerList[i].Visible)
					Controls.innerList[i].DrawControl(gameTime, clientTransform, render);

			if (render)
			{
				this.globalTransform = parentGlobalTransform;
				clientTransform = parentClientTransform;
			}

			if (Effect != null)
			{
				SpriteBatch.End();
				SpriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, DepthStencilState.None, GraphicsDevice.RasterizerState, null);
			}
		}
	}
}
