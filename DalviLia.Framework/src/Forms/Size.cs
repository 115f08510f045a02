/*
 * Size is a small mutable value type for pixel dimensions. Addition and equality work field by
 * field, and Equals and GetHashCode follow ==, so equal sizes can share a dictionary key.
 */
using System;

using Microsoft.Xna.Framework;

namespace DalviLia.Framework.Forms
{
    /// <summary>
    /// A width and height in whole pixels. Converts to and from Vector2 (X = Width, Y = Height);
    /// from Vector2 the fractions are cut off.
    /// </summary>
    public struct Size : IEquatable<Size>
    {
        public static readonly Size Empty = new Size(0, 0);

        public int Width;
        public int Height;

        public Size(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public static Size operator +(Size a, Size b)
        {
            return new Size(a.Width + b.Width, a.Height + b.Height);
        }

        public static bool operator ==(Size a, Size b)
        {
            return a.Width == b.Width && a.Height == b.Height;
        }

        public static bool operator !=(Size a, Size b)
        {
            return !(a == b);
        }

        public static implicit operator Vector2(Size size)
        {
            return new Vector2(size.Width, size.Height);
        }

        public static implicit operator Size(Vector2 vector)
        {
            // The int casts truncate toward zero, so (2.9, -1.5) becomes Width 2, Height -1.
            // Because the conversion is implicit, this loss happens without any cast at the call
            // site.
            return new Size((int)vector.X, (int)vector.Y);
        }

        public bool Equals(Size other)
        {
            return this == other;
        }

        public override bool Equals(object obj)
        {
            return obj is Size && this == (Size)obj;
        }

        public override int GetHashCode()
        {
            // The * binds tighter than ^, so Size(1, 2) hashes to 397 ^ 2 = 399.
            return Width * 397 ^ Height;
        }

        public override string ToString()
        {
            return "{Width=" + Width + ", Height=" + Height + "}";
        }
    }
}
