/*
 * Applies a fixed cyan colorize effect at full interpolation. If the shader fails to load, it
 * instead sets up a blend state that subtracts what it draws from the scene. Update sets the
 * shader parameters every frame whenever the effect exists.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PrinoZa.GameScreen
{
	public class StarScoreFeedback : EffectControl
	{
		public StarScoreFeedback ()
			: base (2)
		{
			
		}

		protected override void LoadContent ()
		{
			base.LoadContent ();

			try
			{
				Effect = Game.Content.Load<Effect> ("../Common/Effects/Colorize");
			}
			catch
			{
				// ReverseSubtract with One for both factors yields destination minus source, which
				// darkens the scene by the drawn colour.
				BlendState = new BlendState ();

				BlendState.ColorBlendFunction = BlendFunction.ReverseSubtract;
				BlendState.AlphaBlendFunction = BlendFunction.ReverseSubtract;

				BlendState.AlphaSourceBlend = Blend.One;
				BlendState.ColorSourceBlend = Blend.One;
				BlendState.AlphaDestinationBlend = Blend.One;
				BlendState.ColorDestinationBlend = Blend.One;
			}
		}

		public override void Update (GameTime gameTime)
		{
			base.Update (gameTime);

			if (Effect != null)
			{
				Effect.Parameters ["Color"].SetValue (new Color (0, 216, 255).ToVector3 ());
				Effect.Parameters ["Luma"].SetValue (new Vector3 (0.15f, 0.35f, 0.5f));

				// Interpolation is held at 1 with no pulse, unlike the health warning.
				Effect.Parameters ["Interpolation"].SetValue (1.0f);
			}
		}
	}
}
