/*
 * Holds four side widths for spacing around a control, with combined widths, side-by-side
 * arithmetic and value equality. The property setters clamp each side to zero or more.
 */
#region Using Directives

using System;

using Microsoft.Xna.Framework;

#endregion

namespace DalviLia.Framework.Forms
{
    public struct Padding
    {
        #region Public Properties

        public int All
        {
            // Returns the shared width when all four sides match, otherwise -1; (2,2,2,2) gives 2
            // and (1,2,2,2) gives -1. Setting it writes all four sides through their clamping
            // setters.
            get { return Left == Top && Right == Top && Bottom == Top ? Top : -1; }
            set
            {
                Left = value;
                Top = value;
                Right = value;
                Bottom = value;
            }
        }

        public int Bottom 
        {
            get { return bottom; }
            set
            {
                // Zero and negative values both store 0, so this setter never leaves a side
                // negative.
                if (value > 0) bottom = value;
                else bottom = 0;
            }
        }

        public static Padding Empty
        {
            // A fresh zero padding on each read.
            get { return new Padding(0); }
        }

        public int Horizontal
        {
            get { return Left + Right; }
        }

        public int Left
        {
            get { return left; }
            set
            {
                if (value > 0) left = value;
                else left = 0;
            }
        }

        public int Right
        {
            get { return right; }
            set
            {
                if (value > 0) right = value;
                else right = 0;
            }
        }

        /// <summary>
        /// Total horizontal and vertical space the padding takes; (1,2,3,4) gives (4,6).
        /// </summary>
        public Point Size
        {
            get { return new Point(Horizontal, Vertical); }
        }
        
        public int Top
        {
            get { return top; }
            set
            {
                if (value > 0) top = value;
                else top = 0;
            }
        }

        public int Vertical
        {
            get { return Top + Bottom; }
        }

        #endregion
        
        #region Private Variables

        private int bottom;

        private int left;

        private int right;

        private int top;

        #endregion

        #region Constructors

        public Padding(int all)
            : this(all, all, all, all)
        {
        }

        public Padding(int left, int top, int right, int bottom)
            : this()
        {
            this.left = left;
            this.top = top;
            this.right = right;
            this.bottom = bottom;
        }

        #endregion

        #region Public Methods

        public static bool operator ==(Padding padding1, Padding padding2)
        {
            // Compares side by side, so two paddings are equal only when all four widths match.
            return padding1.Left == padding2.Left && padding1.Top == padding2.Top && padding1.Right == padding2.Right && padding1.Bottom == padding2.Bottom;
        }

        public static bool operator !=(Padding padding1, Padding padding2)
        {
            return !(padding1 == padding2);
        }

        public static Padding operator +(Padding padding1, Padding padding2)
        {
            // Adds side by side; (1,2,3,4) + (1,1,1,1) gives (2,3,4,5).
            return new Padding(padding1.Left + padding2.Left, padding1.Top + padding2.Top, padding1.Right + padding2.Right, padding1.Bottom + padding2.Bottom);
        }

        public static Padding operator -(Padding padding1, Padding padding2)
        {
            // Subtracts side by side; (5,5,5,5) - (1,2,3,4) gives (4,3,2,1).
            return new Padding(padding1.Left - padding2.Left, padding1.Top - padding2.Top, padding1.Right - padding2.Right, padding1.Bottom - padding2.Bottom);
        }

        public static Padding Add(Padding padding1, Padding padding2)
        {
            return padding1 + padding2;
        }

        public static Padding Subtract(Padding padding1, Padding padding2)
        {
            return padding1 - padding2;
        }

        public override bool Equals(object obj)
        {
            // Any object that is not a Padding falls back to the value-type comparison.
            if (obj is Padding) return this == (Padding)obj;
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            // Packs the low byte of Left, Top and Right into the top three bytes and ORs in
            // Bottom; (1,2,3,4) gives 0x01020304.
            return (Left % 256) << 24 | (Top % 256) << 16 | (Right % 256) << 8 | Bottom;
        }

        public override string ToString()
        {
            // Doubled braces print literal braces, as in {Left=1,Top=2,Right=3,Bottom=4}.
            return String.Format("{{Left={0},Top={1},Right={2},Bottom={3}}}", Left, Top, Right, Bottom);
        }

        #endregion
    }
}
