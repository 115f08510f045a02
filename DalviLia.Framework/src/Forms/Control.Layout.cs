/*
 * Holds a control's layout values and turns them into matrices. Alignment and Size decide the
 * Origin, and Origin with Scale, Rotation and Position builds the local Transform. DrawControl
 * stores the global and client matrices that the point conversion and bounds tests rely on. Each
 * setter raises its event only on a real change, and the handlers wired in the constructor chain
 * these recalculations.
 */
using Microsoft.Xna.Framework;
using System;

namespace DalviLia.Framework.Forms
{
	partial class Control
	{
		private bool autoSize = true;
		private HorizontalAlignment horizontalAlignment;
		private VerticalAlignment verticalAlignment;
		private Vector2 origin = Vector2.Zero;
		private Vector2 position = Vector2.Zero;
		private float rotation;
		private float scale = 1f;
		private Size size = Size.Empty;
		/// <summary>
		/// updateOrigin marks an Origin assignment made by UpdateOrigin; updateTransform marks
		/// Transform as stale until it is next read.
		/// </summary>
		private bool updateOrigin;
		private bool updateTransform;

		public bool AutoSize
		{
			get { return autoSize; }
			set
			{
				if (autoSize != value)
				{
					autoSize = value;
					if (AutoSizeChanged != null) AutoSizeChanged(this, EventArgs.Empty);
				}
			}
		}
		public HorizontalAlignment HorizontalAlignment
		{
			get { return horizontalAlignment; }
			set
			{
				if (horizontalAlignment != value)
				{
					horizontalAlignment = value;
					if (HorizontalAlignmentChanged != null) HorizontalAlignmentChanged(this, EventArgs.Empty);
				}
			}
		}
		public VerticalAlignment VerticalAlignment
		{
			get { return verticalAlignment; }
			set
			{
				if (verticalAlignment != value)
				{
					verticalAlignment = value;
					if (VerticalAlignmentChanged != null) VerticalAlignmentChanged(this, EventArgs.Empty);
				}
			}
		}
		public Vector2 Origin
		{
			get { return origin; }
			set
			{
				// An Origin set from outside switches both alignments to Custom, so later size
				// changes keep it. Switching raises the alignment events, which re-enter
				// UpdateOrigin; that nested assignment is flagged as internal, and value is stored
				// afterwards below.
				if (!updateOrigin)
                {
					HorizontalAlignment = HorizontalAlignment.Custom;
					VerticalAlignment = VerticalAlignment.Custom;
				}
				updateOrigin = false;
                if (origin != value)
                {
                    origin = value;
                    if (OriginChanged != null) OriginChanged(this, EventArgs.Empty);
                }
			}
		}
		public Vector2 Position
		{
			get { return position; }
			set
			{
                if (position != value)
                {
                    position = value;
                    if (PositionChanged != null) PositionChanged(this, EventArgs.Empty);
                }
			}
		}
		public float Rotation
		{
			get { return rotation; }
			set
			{
				if (rotation != value)
				{
					rotation = value;
					if (RotationChanged != null) RotationChanged(this, EventArgs.Empty);
				}
			}
		}
		public float Scale
		{
			get { return scale; }
			set
			{
				if (scale != value)
				{
					scale = value;
					if (ScaleChanged != null) ScaleChanged(this, EventArgs.Empty);
				}
			}
		}
		public Size Size
		{
			get { return size; }
			set
			{
				if (size != value)
				{
					size = value;
					if (SizeChanged != null) SizeChanged(this, EventArgs.Empty);
				}
			}
		}

		private Matrix globalTransform = Matrix.Identity;
		private Matrix clientTransform = Matrix.Identity;
		private Matrix transform = Matrix.Identity;

		public Matrix Transform
		{
			get
			{
				// The matrix is rebuilt from Origin, Scale, Rotation and Position only after one
				// of their change events; otherwise the cached matrix is returned.
				if (updateTransform)
				{
					transform = Matrix2D.Create(Origin, Scale, Rotation, Position);
					updateTransform = false;
				}
				return transform;
			}
		}
		public Matrix GlobalTransform
		{
			get { return globalTransform; }
		}
		public Matrix ClientTransform
		{
			get { return clientTransform; }
		}

		public event EventHandler AutoSizeChanged;
		public event EventHandler HorizontalAlignmentChanged;
		public event EventHandler OriginChanged;
		public event EventHandler PositionChanged;
		public event EventHandler RotationChanged;
		public event EventHandler ScaleChanged;
		public event EventHandler SizeChanged;
		public event EventHandler VerticalAlignmentChanged;

        public virtual bool InBounds(Vector2 vector)
        {
            // Tests in client coordinates against (0,0)-(Width,Height), with the right and bottom
            // edges excluded. The int cast truncates toward zero: with Size 100x50, (99.9,10) is
            // inside, (100,10) is outside, and (-0.5,0) becomes (0,0) and counts as inside.
            return new Microsoft.Xna.Framework.Rectangle(0, 0, this.Size.Width, this.Size.Height).Contains((int)vector.X, (int)vector.Y);
        }

        public bool InBoundsAtPoint(Vector2 vector)
        {
            return this.InBounds(this.PointToClient(vector));
        }

        public Vector2 PointToClient(Vector2 vector)
        {
            // clientTransform is set during DrawControl, so both conversions reflect the most
            // recent draw pass and are the identity before the first one.
            vector = Vector2.Transform(vector, Matrix.Invert(clientTransform));
            return vector;
        }

        public Vector2 PointToScreen(Vector2 vector)
        {
            return Vector2.Transform(vector, this.clientTransform);
        }

        protected virtual Size Resize()
        {
            // Called through SizeChangedHandler; returning the current Size makes that assignment
            // a no-op. An override that returns a different size raises SizeChanged again, and
            // this repeats until Resize returns the size already set.
            return this.Size;
        }

		private void UpdateOrigin()
		{
			Vector2 newOrigin = Vector2.Zero;
			// Example: Size 200x100 with Center and Bottom gives origin (100,100). Custom axes
			// keep the current origin coordinate, and unknown enum values throw.
			Vector2 size = (Vector2)Size;
			switch (HorizontalAlignment)
			{
				case HorizontalAlignment.Left:
					newOrigin.X = 0f;
					break;
				case HorizontalAlignment.Center:
					newOrigin.X = size.X / 2f;
					break;
				case HorizontalAlignment.Right:
					newOrigin.X = size.X;
					break;
				case HorizontalAlignment.Custom:
					newOrigin.X = origin.X;
					break;
				default:
					throw new NotImplementedException(HorizontalAlignment.ToString());
			}
			switch (VerticalAlignment)
			{
				case VerticalAlignment.Top:
					newOrigin.Y = 0f;
					break;
				case VerticalAlignment.Center:
					newOrigin.Y = size.Y / 2f;
					break;
				case VerticalAlignment.Bottom:
					newOrigin.Y = size.Y;
					break;
				case VerticalAlignment.Custom:
					newOrigin.Y = origin.Y;
					break;
				default:
					throw new NotImplementedException(VerticalAlignment.ToString());
			}
			// Flagging the assignment as internal stops the Origin setter from switching the
			// alignments to Custom.
			updateOrigin = true;
			Origin = newOrigin;
		}
	}
}
