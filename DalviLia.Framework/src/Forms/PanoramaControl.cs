/*
 * Scrolls a horizontal, looping strip of child items with a tiled background sprite behind them
 * that moves in proportion, as a parallax. Touch drags move the item offset. When the last touch
 * lifts, a drag of more than 50 pixels selects the next or previous item, wrapping at either end,
 * and SelectedIndexChanged recomputes the resting offset. Update eases the offset toward that
 * resting place and derives the background offset from it. Draw tiles the background and places
 * each item, wrapping items off the left edge round to the right.
 */
#region Using Directives

using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;

using DalviLia.Framework.Graphics;
using DalviLia.Framework.Input.Touch;

#endregion

namespace DalviLia.Framework.Forms
{
    public class PanoramaControl : Control
    {
        #region Public Fields

        /// <summary>
        /// Offset added to the item positions at draw time only; the background is not shifted.
        /// </summary>
        public float MarginX;

        public float MarginY;

        #endregion

        #region Public Event

        public event EventHandler SelectedIndexChanged;

        #endregion

        #region Public Properties

        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                if (SelectedIndex != value)
                {
                    selectedIndex = value;
                    if (SelectedIndexChanged != null) SelectedIndexChanged(this, EventArgs.Empty);
                }
            }
        }

        public float Percent
        {
            // Progress from the first item to the last, from 0 to 1 within range; an offset of
            // -480 with itemRange 960 gives 0.5.
            get { return itemRange > 0 ? -itemPosition.X / itemRange : 0; }
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Each LowPass step closes one eighth of the gap.
        /// </summary>
        private const float LowPassAlpha = 0.125f;

        /// <summary>
        /// Resting offset for SelectedIndex: minus the widths of all items before it.
        /// </summary>
        private Vector2 itemBasePosition = Vector2.Zero;

        /// <summary>
        /// Current item offset, moved by drags and eased toward itemBasePosition.
        /// </summary>
        private Vector2 itemPosition = Vector2.Zero;

        /// <summary>
        /// Offset of the last item, which is the total item width less its own width.
        /// </summary>
        private float itemRange;

        private Size itemSize = Size.Empty;

        private int selectedIndex;

        private Sprite sprite;

        private Vector2 texturePosition = Vector2.Zero;

        /// <summary>
        /// Background pixels moved per item pixel, so the background crosses its own range while
        /// the items cross theirs.
        /// </summary>
        private float texturePositionScale = 1;

        private float textureRange;

        private Size textureSize = Size.Empty;

        #endregion

        #region Constructors

        public PanoramaControl(ScreenManager screenManager)
            : base(screenManager)
        {
            Multitouch = true;
            Selectable = true;

            FreeDrag += FreeDragHandler;
            Deselected += DeselectedHandler;
            SizeChanged += SizeChangedHandler;
            SelectedIndexChanged += SelectedIndexChangedHandler;
            AutoSizeChanged += AutoSizeChangedHandler;
            HorizontalAlignmentChanged += HorizontalAlignmentChangedHandler;
            VerticalAlignmentChanged += VerticalAlignmentChangedHandler;
            OriginChanged += OriginChangedHandler;
            PositionChanged += PositionChangedHandler;
            RotationChanged += RotationChangedHandler;
            ScaleChanged += ScaleChangedHandler;
        }

        #endregion

        #region Protected Methods

        protected override Size Resize()
        {
            if (AutoSize) return ScreenManager.ContentResolution;
            return base.Resize();
        }

        #endregion

        #region Public Methods

        public void AddTexture(Sprite sprite)
        {
            this.sprite = sprite;
        }

        #endregion

        #region Private Methods

        private void SizeChangedHandler(object sender, EventArgs e)
        {
            // Requires AddTexture to have been called first, since the sprite width is read below.
            // Example: three items 480 wide give itemSize 1440 and itemRange 960; a sprite 1204
            // wide on a 480-wide control gives textureSize 1200, textureRange 720 and a scale of
            // 0.75.
            itemSize = Size.Empty;
            for (int i = 0; i < Controls.Count; i++)
            {
                itemSize.Width += Controls[i].Size.Width;
                itemSize.Height = Math.Max(itemSize.Height, Controls[i].Size.Height);
            }

            textureSize = new Size(sprite.Width - 4, Size.Height);

            itemRange = itemSize.Width;
            if (Controls.Count > 0) itemRange -= Controls[Controls.Count - 1].Size.Width;

            textureRange = textureSize.Width - Size.Width;

            // With a single item there is no range, the scale is 0 and the background target stays
            // at zero.
            texturePositionScale = itemRange > 0 ? textureRange / itemRange : 0;
        }

        private void FreeDragHandler(object sender, GestureEventArgs e)
        {
            // Only horizontal motion counts, scaled by 1/Selections.Count when several touches
            // drag at once.
            itemPosition += new Vector2(e.Gesture.Delta.X, 0) / Selections.Count;
        }

        private void DeselectedHandler(object sender, EventArgs e)
        {
            // Acts only when the last touch lifts; a drag of 50 pixels or less leaves
            // SelectedIndex alone, and Update eases the strip back.
            if (Selections.Count == 0)
            {
                if (itemPosition.X < itemBasePosition.X - 50)
                {
                    if (SelectedIndex == Controls.Count - 1)
                    {
                        // Wrapping from the last item to the first moves both offsets one full
                        // width right, so the visible picture does not jump. Example: with three
                        // 480 items, index 2 at -960 dragged to -1020 becomes index 0 with the
                        // offset at 420, which then eases to 0.
                        SelectedIndex = 0;
                        itemPosition += new Vector2(itemSize.Width, 0);
                        texturePosition += new Vector2(textureSize.Width, 0);
                    }
                    else SelectedIndex++;
                }
                else if (itemPosition.X > itemBasePosition.X + 50)
                {
                    if (SelectedIndex == 0)
                    {
                        // The mirror case: wrapping from the first item to the last moves both
                        // offsets one full width left.
                        SelectedIndex = Controls.Count - 1;
                        itemPosition -= new Vector2(itemSize.Width, 0);
                        texturePosition -= new Vector2(textureSize.Width, 0);
                    }
                    else SelectedIndex--;
                }
            }
        }

        private void SelectedIndexChangedHandler(object sender, EventArgs e)
        {
            var basePosition = Vector2.Zero;
            // With 480-wide items, index 2 gives a resting offset of -960.
            for (int i = 0; i < SelectedIndex; i++) basePosition -= new Vector2(Controls[i].Size.Width, 0);
            itemBasePosition = basePosition;
        }

        private void ControlAddedHandler(object sender, Control control)
        {
            if (!(control is PanoramaItem))
            {
                Controls.Remove(control);
                throw new ArgumentException("");
            }
        }

        private void ParentChangedHandler(object sender, EventArgs e)
        {
            if (Parent != null && !(Parent is Page)) throw new InvalidOperationException();
        }

        private void AutoSizeChangedHandler(object sender, EventArgs e)
        {
            if (!AutoSize) throw new InvalidOperationException();
        }

        private void HorizontalAlignmentChangedHandler(object sender, EventArgs e)
        {
            if (HorizontalAlignment != HorizontalAlignment.Custom) throw new InvalidOperationException();
        }

        private void VerticalAlignmentChangedHandler(object sender, EventArgs e)
        {
            if (VerticalAlignment != VerticalAlignment.Custom) throw new InvalidOperationException();
        }

        private void OriginChangedHandler(object sender, EventArgs e)
        {
            if (Origin != Vector2.Zero) throw new InvalidOperationException();
        }

        private void PositionChangedHandler(object sender, EventArgs e)
        {
            if (Position != Vector2.Zero) throw new InvalidOperationException();
        }

        private void RotationChangedHandler(object sender, EventArgs e)
        {
            if (Rotation != 0) throw new InvalidOperationException();
        }

        private void ScaleChangedHandler(object sender, EventArgs e)
        {
            if (Scale != 1) throw new InvalidOperationException();
        }

        private static Vector2 LowPass(Vector2 oldValue, Vector2 newValue, float alpha)
        {
            // Moves alpha of the way toward the new value, or snaps once within 0.05; from 0
            // toward 80 with alpha 0.125, the first step gives 10.
            return ((newValue - oldValue).Length() > 0.05f) ? ((1 - alpha) * oldValue + newValue * alpha) : newValue;
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            // Eases only while untouched; during a drag the offset follows the finger.
            if (Selections.Count == 0) itemPosition = LowPass(itemPosition, itemBasePosition, LowPassAlpha);

            var target = itemPosition * texturePositionScale;
            // The background follows the items directly. While untouched and outside the
            // first-to-last range, as just after a wrap, it eases instead so its full-width jump
            // blends in. This line needs at least one child item.
            if (Selections.Count == 0 && (itemPosition.X < -(itemSize.Width - Controls[Controls.Count - 1].Size.Width) || itemPosition.X > 0)) texturePosition = LowPass(texturePosition, target, LowPassAlpha);
            else texturePosition = target;
        }

        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);

            DrawTexture(texturePosition);
            // The background draws first, so the items appear over it.
            DrawItems(itemPosition + new Vector2(MarginX, MarginY));
        }

        private void DrawItems(Vector2 position)
        {
            var current = position;
            // Brings the start into the range from minus one strip width up to zero; with a 1440
            // strip, 300 becomes -1140 and -1700 becomes -260.
            if (current.X > 0) current.X = (int)current.X % itemSize.Width - itemSize.Width;
            if (current.X < -itemSize.Width) current.X = (int)current.X % itemSize.Width;
            
            int i = 0;
            while (i < Controls.Count)
            {
                // Cycles through the items, skipping those wholly left of the edge on the first
                // pass and placing them on the next, so each item is placed once per frame and the
                // strip loops.
                for (int k = 0; k < Controls.Count && i < Controls.Count; k++)
                {
                    var next = current + new Vector2(Controls[k].Size.Width, 0);
                    if (next.X > 0)
                    {
                        Controls[k].Position = current;
                        // Items starting past the right edge are placed but hidden.
                        Controls[k].Visible = current.X < Size.Width;
                        i++;
                    }
                    current = next;
                }
            }
        }

        private void DrawTexture(Vector2 position)
        {
            var current = position;
            if (current.X > 0) current.X = (int)current.X % textureSize.Width - textureSize.Width;
            if (current.X < -textureSize.Width) current.X = (int)current.X % textureSize.Width;
            // Tiles the sprite from the normalized start until the right edge is covered, drawing
            // only tiles that reach past the left edge.
            while (current.X < Size.Width)
            {
                var next = current + new Vector2(textureSize.Width, 0);
                if (next.X > 0) SpriteBatch.Draw(GlobalTransform, sprite, current, Color);
                current = next;
            }
        }
        #endregion
    }
}
