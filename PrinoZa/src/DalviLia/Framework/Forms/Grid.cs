/*
 * Lays out sections of controllers as a horizontally scrolling grid. The title and section headers
 * sit in a strip at the top; below them each section's items fill a fixed number of rows column by
 * column, with optional separators. Drags move the content within rubber-band limits, flicks set a
 * velocity that a spring simulation decays, and Navigate eases toward a section's start through a
 * low-pass filter. Each Update picks one of these motion modes, then ManageSections rebuilds
 * Controls with only the views that overlap the visible area. Rows is recomputed from the
 * available height on every layout pass.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using DalviLia.Framework.Input.Touch;
using Vector2 = Microsoft.Xna.Framework.Vector2;

namespace DalviLia.Framework.Forms
{
    public class Grid : UIElement
    {
        /// <summary>
        /// Multiple of Spacing that GetRange adds after every section but the last; ManageSections
        /// reaches the same gap by adding 3.5 × Spacing after an item block measured without its
        /// trailing Spacing.
        /// </summary>
        private const float ExtraSpaceBetweenSections = 2.5f;
        
        private float SpringMaxOffset { get; set; }
        private float MaxVelocity { get; set; }
        
        private float rate;
        private float velocity;
        /// <summary>
        /// Rendered horizontal scroll offset: 0 shows the start, and it goes negative as content
        /// moves left, down to the min from GetRange; unclampedPosition holds the raw drag total.
        /// </summary>
        private float position;
        private float unclampedPosition;
        
        private LowPass lowPass;
        private SpringSimulation springSimulation;
        
        public Vector2 Spacing { get; set; }
        public Vector2 HeaderSpacing { get; set; }
        
        /// <summary>
        /// Index of the section being eased toward, or -1 for none; Update also stores
        /// Sections.Count, which GetRange turns into the far end.
        /// </summary>
        private int target = -1;
        
        public int Rows { get; private set; }
        
        private ViewPool viewPool = new ViewPool();
        
        public Controller Title { get; set; }
        
        public List<IGridSection> Sections { get; private set; }
        
        public Grid()
            : base()
        {
            Rows = 1;
            Sections = new List<IGridSection>();
            
            // Scale between pixels and solver units: positions and velocities are divided by it
            // before the spring step and multiplied back after. At width 800, rate is 8000, so a
            // position of -400 enters the solver as 0.05.
            rate = ScreenManager.ContentResolution.Width * 10;
            lowPass = new LowPass();
            lowPass.Alpha = 0.125f;
            lowPass.TimeStep = (1f / 60f);
            lowPass.Epsilon = 0.05f;
            springSimulation = new SpringSimulation();
            springSimulation.Mass = 0.1f;
            springSimulation.Gravity = 10;
            springSimulation.Friction = 0.01f;
            springSimulation.Stiffness = 50;
            springSimulation.Distance = 0;
            
            SpringMaxOffset = ScreenManager.ContentResolution.Width * 0.5f;
            // Width 800 gives SpringMaxOffset 400 and sqrt(50 / 0.1) × 400 ≈ 8944, which the next
            // line caps at 800 × 3.675 = 2940.
            MaxVelocity = (float)System.Math.Sqrt(springSimulation.Stiffness / springSimulation.Mass) * SpringMaxOffset;
            MaxVelocity = Math.Min(MaxVelocity, ScreenManager.ContentResolution.Width * 3.675f);
            
            Selectable = true;
            Multitouch = true;
            Selected += Grid_Selected;
            FreeDrag += Grid_FreeDrag;
            Flick += Grid_Flick;
        }
        
        private void Grid_Selected(object sender, EventArgs e)
        {
            Stop();
            // Only the first finger resyncs the drag origin, so the content does not jump when a
            // second finger lands.
            if (Selections.Count == 1)
                unclampedPosition = position;
        }
        
        private void Grid_FreeDrag(object sender, GestureEventArgs e)
        {
            Stop();
            
            // Dividing by the number of touches keeps a multi-finger drag from moving the content
            // faster than one finger.
            unclampedPosition += e.Gesture.Delta.X / Selections.Count;
        }
        private void Grid_Flick(object sender, GestureEventArgs e)
        {
            velocity = MathHelper.Clamp(e.Gesture.Delta.X, -MaxVelocity, MaxVelocity);
        }
        
        public void Reset()
        {
            Stop();
            position = 0;
            unclampedPosition = 0;
        }
        
        public void Stop()
        {
            velocity = 0;
            target = -1;
        }
        
        public void Navigate(IGridSection section, bool animated = true)
        {
            // A section not in Sections gives -1, which leaves the grid with no target.
            var index = Sections.IndexOf(section);
            
            float position, min, max;
            GetRange(index, out position, out min, out max);
            
            target = index;
            velocity = 0;
            if (!animated)
                this.position = position;
        }
        
        private Vector2 Measure(Controller controller)
        {
            if (controller == null)
                return Vector2.Zero;
            viewPool.Set(controller);
            // A view not yet initialized is added to Controls and removed again before its Size is
            // read; Controls is cleared and refilled on every ManageSections anyway.
            if (!controller.View.Initialized)
            {
                Controls.Add(controller.View);
                Controls.RemoveAt(Controls.Count - 1);
            }
            return (Vector2)controller.View.Size;
        }
        private Vector2 Measure(IGridSection section, out int rows, out int columns)
        {
            rows = Rows;
            // Ceiling division: 10 items in 3 rows give (10 + 2) / 3 = 4 columns. The returned
            // size is one cell, the first item's size plus Spacing, or just Spacing for an empty
            // section.
            columns = (section.Items.Count + rows - 1) / rows;
            return Measure(section.Items.Count > 0 ? section.Items[0] : null) + Spacing;
        }
        
        public int GetEstimatedRowCount(Controller header, Controller item)
        {
            var titleSize = Measure(Title);
            var headerSize = Measure(header);
            var emptySize = Measure(item);
            var remainderSize = (Vector2)Size - new Vector2(Margin.Horizontal, Margin.Vertical) - titleSize - headerSize;
            // Height 480 with 40 of vertical margin, a 40 title and a 40 header leaves 360; items
            // 100 high with spacing 20 give (360 + 20) / 120 ≈ 3.17, so 3 rows and never fewer
            // than 1.
            return Math.Max((int)Math.Floor(((remainderSize + Spacing) / (emptySize + Spacing)).Y), 1);
        }
        
        private void GetLayoutMetrics(out Vector2 titleSize, out Vector2 headerSize, out Vector2 separatorSize, out Vector2 emptySize)
        {
            titleSize = Measure(Title);
            headerSize = Vector2.Zero;
            var itemSize = Vector2.Zero;
            for (var i = 0; i < Sections.Count; i++)
            {
                var size = Vector2.Zero;

                // combine header sizes
                size = Measure(Sections[i].Header);
                // Once a nonzero height is seen, every later header must match it exactly, a zero
                // height included, or layout throws; items follow the same rule below.
                if (headerSize.Y > 0 && (headerSize - size).Y != 0)
                    throw new ArgumentException("Each header must share the same height.");
                headerSize = Vector2.Max(headerSize, size);

                // combine item sizes
                size = Sections[i].Items.Count > 0 ? Measure(Sections[i].Items[0]) : Vector2.Zero;
                if (itemSize.Y > 0 && (itemSize - size).Y != 0)
                    throw new ArgumentException("Each item must share the same height.");
                itemSize = Vector2.Max(itemSize, size);
            }
            
            var remainderSize = (Vector2)Size - new Vector2(Margin.Horizontal, Margin.Vertical) - titleSize - headerSize;
            // Stores Rows, which Measure(section) and GetRange then use until the next layout
            // pass.
            Rows = Math.Max((int)Math.Floor(((remainderSize + Spacing) / (itemSize + Spacing)).Y), 1);
            separatorSize = Rows * (itemSize + Spacing) - Spacing;
            // Vertical space left over after the rows; ManageSections shifts everything down by
            // half of it to centre the content.
            emptySize = remainderSize - separatorSize;
        }
        
        private void GetRange(int index, out float position, out float min, out float max)
        {
            var current = Vector2.Zero;
            var previous = Vector2.Zero;
            for (var i = 0; i < Sections.Count; i++)
            {
                // seperator width
                current += Measure(Sections[i].Separator) + Spacing;

                // item width
                int rows, columns;
                // Adds the section's columns of cells plus the extra gap between sections, which
                // is skipped after the last section.
                current += Measure(Sections[i], out rows, out columns) * new Vector2(columns, rows) + Spacing * (i < Sections.Count - 1 ? ExtraSpaceBetweenSections : 0);
                
                // previous ends as the extent of all sections before index, which is the scroll
                // distance to that section's start; an index past the end gives the whole extent.
                if (i < index)
                    previous = current;
            }
            
            // min is the negative overflow of content plus margins past the grid width, or 0 when
            // everything fits.
            min = -System.Math.Max((current + new Vector2(Margin.Horizontal, Margin.Vertical) - Spacing - (Vector2)Size).X, 0);
            max = 0;
            
            // Clamping to min keeps a late section from scrolling past the end: index -1 yields 0
            // and Sections.Count yields min.
            position = System.Math.Max(-previous.X, min);
        }
        
        private bool Intersect(Vector2 position, Vector2 region, out float metric)
        {
            var min = Vector2.Max(position, Vector2.Zero);
            var max = Vector2.Min(position + region, (Vector2)Size);
            var rsize = Vector2.Min(region, (Vector2)Size);
            // Fraction of the region visible horizontally: at X -50 with width 200 in an 800-wide
            // grid, 150 of 200 is shown, so metric is 0.75.
            metric = Vector2.Clamp((max - min) / rsize, Vector2.Zero, Vector2.One).X;
            return metric > 0;
        }
        
        private void ManageSections()
        {
            Controls.Clear();
            
            Vector2 titleSize, headerSize, separatorSize, emptySize;
            GetLayoutMetrics(out titleSize, out headerSize, out separatorSize, out emptySize);
            float metric;
            
            var location = new Vector2(Margin.Left, Margin.Top);
            var titlePosition = location + new Vector2(0, emptySize.Y * 0.5f) + HeaderSpacing;
            var headerPosition = location + new Vector2(0, emptySize.Y * 0.5f + titleSize.Y) + HeaderSpacing;
            // Only the item row is shifted by position; the title and headers ignore the scroll
            // offset.
            var itemPosition = location + new Vector2(0, emptySize.Y * 0.5f + titleSize.Y + headerSize.Y) + new Vector2(position, 0);
            
            if (Title != null)
            {
                Title.View.Position = titlePosition;
                Controls.Add(Title.View);
            }
            
            for (int i = 0; i < Sections.Count; i++)
            {
                var section = Sections[i];
                
                if (section.Header != null)
                {
                    var size = Measure(section.Header);
                    if (Intersect(headerPosition, size, out metric))
                    {
                        section.Header.View.Position = headerPosition;
                        Controls.Add(section.Header.View);
                    }
                    headerPosition.X += (size + Spacing).X;
                }
                if (section.Separator != null)
                {
                    var size = Measure(section.Separator);
                    if (Intersect(itemPosition, size, out metric))
                    {
                        section.Separator.View.Position = itemPosition;
                        section.Separator.View.Size = new Size(section.Separator.View.Size.Width, (int)separatorSize.Y);
                        Controls.Add(section.Separator.View);
                    }
                    itemPosition.X += (size + Spacing).X;
                }
                if (section.Items != null)
                {
                    int rows, columns;
                    
                    var itemSize = Measure(section, out rows, out columns);
                    var size = itemSize * new Vector2(columns, rows) - Spacing;
                    if (Intersect(itemPosition, size, out metric))
                    {
                        // optimize for views that are off-screen
                        var start = Math.Max((int)Math.Floor(((Vector2.Zero - itemPosition) / itemSize).X) * rows, 0);
                        var end = Math.Min((int)Math.Ceiling((((Vector2)Size - itemPosition) / itemSize).X) * rows, section.Items.Count);
                        for (var j = start; j < end; j++)
                        {
                            var item = section.Items[j];
                            viewPool.Set(item);
                            // Items fill column by column: index j sits in column j / rows and row
                            // j % rows.
                            item.View.Position = itemPosition + itemSize * new Vector2(j / rows, j % rows);
                            // Items take taps only while the grid is nearly still.
                            item.View.Selectable = System.Math.Abs(velocity) < 0.001;
                            Controls.Add(item.View);
                        }
                    }
                    itemPosition.X += (size + Spacing * 3.5f).X;
                    
                    if (section.Header != null)
                        section.Header.View.Opacity = 0.5f + 0.5f * metric;
                }
            }
            
            // Runs after every controller laid out this frame has been passed to viewPool.Set.
            viewPool.CleanUp();
        }
        
        private float SoftClamp(float x, float min, float max)
        {
            // Past a limit the excess is compressed so it never exceeds SpringMaxOffset: with an
            // offset of 400, being 400 beyond min yields 400 × (1 − e^−0.25) ≈ 88.
            if (x < min)
                return min - SpringMaxOffset * (1 - (float)System.Math.Exp(-(min - x) / (4 * SpringMaxOffset)));
            else if (x > max)
                return max + SpringMaxOffset * (1 - (float)System.Math.Exp(-(x - max) / (4 * SpringMaxOffset)));
            return x;
        }
        
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            
            float p, min, max;
            // GetRange runs before ManageSections, so it uses Rows from the previous layout; with
            // no target it returns p = 0.
            GetRange(target, out p, out min, out max);
            
            springSimulation.Distance = (max - min) / rate;
            
            var n = (float)gameTime.ElapsedGameTime.TotalSeconds;
            var v = -velocity / rate;
            var d = -position / rate;
            // Touch takes priority over any target or momentum, and the content follows the drag
            // within rubber-band limits.
            if (Selections.Count > 0)
            {
                position = SoftClamp(unclampedPosition, min, max);
            }
            else if (target != -1)
            {
                position = lowPass.Solve(n, position, p);
                if (p == position)
                    target = -1;
            }
            else
            {
                var result = springSimulation.Solve(new Vector2(0, n), new Vector2(d, v), 1);
                position = -result.X * rate;
                velocity = -result.Y * rate;
                // When the velocity's sign differs from its sign before the step, momentum stops
                // and the grid eases to the start if position is positive, otherwise to the far
                // end.
                if (System.Math.Sign(v) != System.Math.Sign(result.Y))
                {
                    velocity = 0;
                    target = position > 0 ? 0 : Sections.Count;
                }
            }
            
            ManageSections();
        }
	}
}
