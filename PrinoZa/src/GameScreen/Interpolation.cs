/*
 * Converts between note pitch, launch angle and screen position on the end-zone curve. Pitch and
 * angle are linked linearly through alphaStep. Solve intersects a ray from the emitter with an
 * ellipse in normalized units, and transformation shifts that result and scales it by the given
 * width. GetPositionData turns a dragged position into a play time and pitch. GetEndData turns a
 * pitch into a particle's final offset and rotation.
 */
using System;
using Microsoft.Xna.Framework;

namespace PrinoZa.GameScreen
{
	public class Interpolation
	{
		public const int Buttons = 13;
		public const double AlphaLimit = 0.7853981633974483;
		public const double AlphaStep = 0.1308996938995747;

		const double
		versorProjection = 0.5770,
		versorDepth = 0.4650,
		yOffset = -0.0485,
		circleRadius = 0.3980,
		alphaStep = 0.1308996938995747,
		L22L22 = 0.6494627983744283,
		Ro2 = 0.33292899999999998,
		DDPO = -0.21387275000000003;

		Matrix transformation;

		public Vector2 Emitter
		{
			get { return Vector2.Transform (new Vector2 (0, (float)yOffset), transformation); }
		}

		public Interpolation (int width)
		{
			// The translation is applied before scaling, so every offset is in fractions of the
			// width.
			transformation = Matrix.CreateTranslation (0.5f, -0.0670f, 0.0f) * Matrix.CreateScale (width);
		}

		Vector2 Solve (double angle)
		{
			// Angles at or beyond ±π/2 are rejected because the tangent below has no usable value
			// there.
			if (angle <= -MathHelper.PiOver2 || angle >= MathHelper.PiOver2)
			{
				throw new ArgumentException ("The angle must be between -Pi/2 and Pi/2.", "angle");
			}

			double Tan = Math.Tan (MathHelper.PiOver2 - angle);
			double a = Tan * Tan + L22L22;

			double b = Tan * yOffset;
			double c = DDPO;

			double delta = Math.Sqrt (b * b  - a * c);
			var result = new Vector2 ();

			// This takes the root of a·X² + 2·b·X + c = 0 whose sign is opposite to b, then gets Y
			// from the ellipse relation Y² = L22L22·(Ro2 − X²).
			result.X = (float)( ( -b - Math.Sign (b) * delta) / a );
			result.Y = (float)Math.Sqrt (L22L22 * ( Ro2 - result.X * result.X ));

			return result;
		}

		public Vector2 ToPosition (double angle)
		{
			return Vector2.Transform (Solve (angle), transformation);
		}

		public double ToAngle (Vector2 position)
		{
			Vector2 diff = position - Emitter;
			// The angle is measured from the +Y axis toward +X, matching the sign convention of
			// Solve.
			return Math.Atan2 (diff.X, diff.Y);
		}

		public float ToPitch (double angle)
		{
			return (float)(angle / alphaStep);
		}

		public double ToAngle (float pitch)
		{
			return pitch * alphaStep;
		}

		public float ToRotation (double angle)
		{
			return (float)(-angle * 0.71);
		}

		public void GetPositionData (Vector2 position, TimeSpan currentTime, TimeSpan speed, float height, out TimeSpan playPosition, out float pitch)
		{
			double Angle = ToAngle (position);
			Vector2 diff = (ToPosition (Angle) - Emitter);

			// Distance is the fraction of the path from emitter to curve already travelled, with
			// the path shortened by height. Example: halfway gives 0.5, and with a 2 s speed
			// playPosition becomes currentTime + 1 s.
			float Distance = Vector2.Distance (Emitter, position) / (diff.Length () - height);

			playPosition = currentTime + new TimeSpan ((long)Math.Round ((1 - Distance) * speed.Ticks));
			pitch = ToPitch (Angle);
		}

		public void GetEndData (float pitch, float height, out Vector2 positionEnd, out float rotationEnd)
		{
			double Angle = ToAngle (pitch);
			Vector2 diff = (ToPosition (Angle) - Emitter);

			// The curve vector is shortened by height so the particle stops that far short of the
			// curve.
			positionEnd = diff * (1 - height / diff.Length ());
			rotationEnd = ToRotation (Angle);
		}
	}
}
