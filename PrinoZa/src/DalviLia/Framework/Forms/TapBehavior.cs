/*
 * Shrinks an owner control by 0.01 of scale per Update, down to 0.95, while it is tappable and has
 * selections, and grows it back to 1 otherwise. Each update also sets Owner.Origin to the origin
 * captured in Initialize plus a correction. The correction depends on the captured alignment and
 * the current scale. Disabling the behavior restores scale 1 and the captured origin.
 */
using System;
using Microsoft.Xna.Framework;

namespace DalviLia.Framework.Forms
{
	public class TapBehavior : Control
	{
		#region Fields

		private HorizontalAlignment ownerHorizontalAlignment;
		private VerticalAlignment ownerVerticalAlignment;
		private Vector2 ownerOrigin;
		
		#endregion
		#region Constants

		private const float MinScale = 0.95f;
		private const float ScaleStep = 0.01f;

		#endregion
		#region Initialization

		public Control Owner { get; private set; }

		public TapBehavior(Control owner) : base(owner.ScreenManager)
		{
			Owner = owner;

			EnabledChanged += TapBehavior_EnabledChanged;
		}

		private void TapBehavior_EnabledChanged(object sender, EventArgs e)
		{
			if (!Enabled && Owner.Initialized)
			{
				Owner.Scale = 1;
				Owner.Origin = ownerOrigin;
			}
		}

		#endregion
		#region Members

		/// <summary>
		/// The owner's alignment and origin are captured here, so Initialize must run before
		/// Update. Stretch is refused because the correction only handles Left, Center and Right,
		/// and Top, Center and Bottom.
		/// </summary>
		public override void Initialize()
		{
			base.Initialize();

			if (Owner.HorizontalAlignment == HorizontalAlignment.Stretch)
				throw new NotSupportedException();
			if (Owner.VerticalAlignment == VerticalAlignment.Stretch)
				throw new NotSupportedException();

			ownerHorizontalAlignment = Owner.HorizontalAlignment;
			ownerVerticalAlignment = Owner.VerticalAlignment;
			ownerOrigin = Owner.Origin;
		}

		private Vector2 GetOriginCorrection()
		{
			if (Owner.Scale == 1)
				return Vector2.Zero;

			float right;
			float bottom;
			switch (ownerHorizontalAlignment)
			{
				case HorizontalAlignment.Left:
					right = -Owner.Size.Width / 2;
					break;
				case HorizontalAlignment.Center:
					right = 0;
					break;
				case HorizontalAlignment.Right:
					right = Owner.Size.Width / 2;
					break;
				default:
					throw new NotSupportedException();
			}
			switch (ownerVerticalAlignment)
			{
				case VerticalAlignment.Top:
					bottom = -Owner.Size.Height / 2;
					break;
				case VerticalAlignment.Center:
					bottom = 0;
					break;
				case VerticalAlignment.Bottom:
					bottom = Owner.Size.Height / 2;
					break;
				default:
					throw new NotSupportedException();
			}
			// Example: a Left-aligned owner 100 wide at scale 0.95 gets an x offset of -50 × 0.05
			// / 0.95 ≈ -2.63.
			return new Vector2(right, bottom) * (1 - Owner.Scale) / Owner.Scale;
		}

		public override void Update(GameTime gameTime)
		{
			base.Update(gameTime);

			bool isShrinking = Owner.Tappable && Owner.Selections.Count > 0;
			// One step per frame means a full press from 1 down to 0.95 takes about five updates.
			Owner.Scale = MathHelper.Clamp(Owner.Scale + (isShrinking ? -ScaleStep : ScaleStep), MinScale, 1f);
			Owner.Origin = ownerOrigin + GetOriginCorrection();
		}
		
		#endregion
	}
}
