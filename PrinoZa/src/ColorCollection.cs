/*
 * Provides static palettes looked up by index or at random, a five-stop gradient and a few status
 * colors. Index lookups take the absolute value and wrap with modulo. Random picks share one
 * Random instance.
 */
using System;
using Microsoft.Xna.Framework;

namespace PrinoZa {
	public static class ColorCollection {
		private static readonly Random random = new Random();

		/// <summary>
		/// These are the stops for GetGradientColor, evenly spaced at 0, 0.25, 0.5, 0.75 and 1.
		/// </summary>
		private static readonly Color[] GradientColors = {
			new Color(0, 54, 255),    // Blue
			new Color(22, 255, 23),   // Green
			new Color(255, 255, 0),   // Yellow
			new Color(237, 28, 36),   // Red
			new Color(168, 0, 255)    // Violet
		};

		public static Color GetColor(int index) {
			if (index < 0)
				index = -index;
			// Wraps over the 12 particle colors. For example, -14 becomes 14, and 14 % 12 selects
			// entry 2.
			return ParticleColors[index % ParticleColors.Length];
		}

		public static Color GetRandomColor() {
			return ParticleColors[random.Next(ParticleColors.Length)];
		}

		public static Color GetBackgroundColor(int index) {
			if (index < 0)
				index = -index;
			return BackgroundColors[index % BackgroundColors.Length];
		}

		public static Color GetRandomBackgroundColor() {
			return BackgroundColors[random.Next(BackgroundColors.Length)];
		}

		public static Color GetGradientColor(float value) {
			var delta = 1f / (GradientColors.Length - 1);
			// Converts value to stop units and clamps it to 0–4. Anything below 0 gives the first
			// stop, and 1 or above returns the last.
			value = MathHelper.Clamp(value / delta, 0, GradientColors.Length - 1);
			var index = (int) value;
			if (index == GradientColors.Length - 1)
				return GradientColors[GradientColors.Length - 1];
			var colors = GradientColors[index].ToVector3();
			var nextColors = GradientColors[index + 1].ToVector3();
			// The fractional part blends the two neighboring stops linearly. For example, 0.6
			// becomes 2.4, which gives 60% of stop 2 and 40% of stop 3.
			var fraction = value - index;
			var r = (1f - fraction) * colors.X + fraction * nextColors.X;
			var g = (1f - fraction) * colors.Y + fraction * nextColors.Y;
			var b = (1f - fraction) * colors.Z + fraction * nextColors.Z;
			return new Color(r, g, b);
		}

		// DO NOT MODIFY THESE COLORS!
		// They were specially selected, and any modification would destroy Sheets

		/// <summary>
		/// DO NOT MODIFY THESE COLORS! THEY ARE REFERENCED BY INDEX, AND MODIFYING THIS WOULD DESTROY SHEETS!
		/// </summary>
		private static readonly Color[] ParticleColors = {
			new Color(185, 185, 185),
			new Color(76, 199, 247),
			new Color(233, 94, 249),
			new Color(251, 99, 108),
			new Color(253, 238, 99),
			new Color(252, 144, 106),
			new Color(126, 208, 90),
			new Color(75, 127, 211),
			new Color(89, 185, 149),
			new Color(143, 141, 198),
			new Color(75, 196, 190),
			new Color(241, 77, 178)
		};

		/// <summary>
		/// Same value as ParticleColors entry 0.
		/// </summary>
		public static readonly Color DisabledParticleColor = new Color(185, 185, 185);

		/// <summary>
		/// GetBackgroundColor cycles through these 16 entries, and entry 0 fills the agree button.
		/// </summary>
		private static readonly Color[] BackgroundColors = {
			new Color(3, 169, 244),
			new Color(233, 30, 99),
			new Color(251, 32, 41),
			new Color(255, 235, 59),
			new Color(255, 87, 34),
			new Color(76, 175, 80),
			new Color(156, 39, 176),
			new Color(139, 195, 74),
			new Color(230, 49, 163),
			new Color(0, 150, 136),
			new Color(53, 70, 166),
			new Color(0, 188, 212),
			new Color(255, 152, 0),
			new Color(205, 220, 57),
			new Color(103, 58, 183),
			new Color(255, 193, 7)
		};

		/** Loading Button */
		public static readonly Color LoadingColor = new Color(0, 71, 187);
		/** Connection Failed */
		public static readonly Color ConnectionFailedColor = new Color(251, 32, 41);
		/** Not Found */
		public static readonly Color NothingFoundColor = new Color(96, 125, 139);
	}
}
