/*
 * Lays out sections of controllers as a horizontally scrolling strip and moves the scroll offset
 * from touch input. A section's separator and items scroll with the offset, and its items fill
 * Rows rows in column-major order; the Title and the section headers sit at positions that ignore
 * the offset. On each Update, GetRange yields the scroll range, and the offset advances by one of
 * three modes: a soft-clamped drag while touched, low-pass easing toward a target section, or a
 * spring fed by flick velocity. ManageSections then rebuilds Controls from only the views that
 * intersect the grid.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using DalviLia.Framework.Input.Touch;
using System;

namespace DalviLia.Framework.Forms
{
    public class Grid : UIElement
    {
        /// <summary>
        /// Multiplies Spacing to widen the gap after every section except the last.
        /// </summary>
        const float ExtraSpaceBetweenSections = 2.5f;

        /// <summary>
        /// rate converts pixels to simulation units. For example, a content width of 800 gives 8000
        /// pixels per unit.
        /// </summary>
        float rate, velocity;
        float position, unclampedPosition;
        LowPass lowPass;
        SpringSimulation springSimulation;
        /// <summary>
        /// -1 means no navigation is pending. Otherwise it is the section index whose start the
        /// low-pass filter eases toward.
        /// </summary>
        int target = -1;

        private float SpringMaxOffset { get; set; }
        private float MaxVelocity { get; set; }
        public Vector2 Spacing { get; set; }
        public Vector2 HeaderSpacing { get; set; }

        public int Rows { get; private set; }

        public Controller Title { get; set; }
        public List<IGridSection> Sections { get; private set; }

        ViewPool viewPool = new ViewPool();

        public Grid()
        {
            Rows = 1;
            Sections = new List<IGridSection>();
            rate = ScreenManager.ContentResolution.Width * 10f;
            lowPass = new LowPass();
            lowPass.Alpha = 0.125f;
            lowPass.TimeStep = 1 / 60f;
            lowPass.Epsilon = 0.05f;
            springSimulation = new SpringSimulation();
            springSimulation.Mass = 0.1f;
            springSimulation.Gravity = 10f;
            springSimulation.Friction = 0.01f;
            springSimulation.Stiffness = 50f;
            springSimulation.Distance = 0f;
            SpringMaxOffset = ScreenManager.ContentResolution.Width * 0.5f;
            MaxVelocity = (float)Math.Sqrt(springSimulation.Stiffness / springSimulation.Mass) * SpringMaxOffset;
            // sqrt(50/0.1)*0.5 is about 11.18 widths, which exceeds 3.675 widths, so the cap
            // applies for any positive width. For example, a width of 800 gives 2940.
            MaxVelocity = Math.Min(MaxVelocity, ScreenManager.ContentResolution.Width * 3.675f);
            Selectable = true;
            Multitouch = true;
            Selected += Grid_Selected;
            FreeDrag += Grid_FreeDrag;
            Flick += Grid_Flick;
        }

        void Grid_Selected(object sender, EventArgs e)
        {
            Stop();
            // Only the first touch resyncs the drag base to the displayed, possibly soft-clamped,
            // offset, so an extra finger does not reset it.
            if (Selections.Count == 1) unclampedPosition = position;
        }

        void Grid_FreeDrag(object sender, GestureEventArgs e)
        {
            Stop();
            // Each drag delta is divided by the number of touches, so with two touches each
            // contributes half.
            unclampedPosition += e.Gesture.Delta.X / Selections.Count;
        }

        void Grid_Flick(object sender, GestureEventArgs e)
        {
            // Only velocity is set here. Update's spring branch uses it once no touch is held and
            // no target is pending.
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
            // A section missing from Sections gives -1, which leaves no target; without animation
            // the offset then becomes 0.
            int index = Sections.IndexOf(section);
            float position, min, max;
            GetRange(index, out position, out min, out max);
            target = index;
            velocity = 0;
            if (!animated) this.position = position;
        }

        Vector2 Measure(Controller controller)
        {
            if (controller == null) return Vector2.Zero;
            viewPool.Set(controller);
            // An uninitialized view that is not already a child is added and then removed at once,
            // before its Size is read.
            if (!controller.View.Initialized && !Controls.Contains(controller.View))
            {
                Controls.Add(controller.View);
                Controls.RemoveAt(Controls.Count - 1);
            }
            return controller.View.Size;
        }

        Vector2 Measure(IGridSection section, out int rows, out int columns)
        {
            // Uses Rows from the latest GetLayoutMetrics, so GetRange in Update sees the row count
            // from the previous ManageSections pass.
            rows = Rows;
            // This is ceiling division: 7 items in 3 rows gives (7+2)/3 = 3 columns.
            columns = (section.Count + rows - 1) / rows;
            // The first item's size plus Spacing stands for every cell. An empty section measures
            // as Spacing alone.
            return Measure(section.Count > 0 ? section[0] : null) + Spacing;
        }

        public int GetEstimatedRowCount(Controller header, Controller item)
        {
            Vector2 titleSize = Measure(Title);
            Vector2 headerSize = Measure(header);
            Vector2 size = Measure(item);
            Vector2 region = Size - new Vector2(Margin.Horizontal, Margin.Vertical) - titleSize - headerSize;
            // Example: a region height of 400 with Spacing.Y 10 and item height 90 gives 410/100 =
            // 4.1, which floors to 4 rows. The result is never below 1.
            return Math.Max((int)Math.Floor(((region + Spacing) / (size + Spacing)).Y), 1);
        }

        void GetLayoutMetrics(out Vector2 titleSize, out Vector2 headerSize, out Vector2 separatorSize, out Vector2 emptySize)
        {
            titleSize = Measure(Title);

            headerSize = Vector2.Zero;
            Vector2 itemSize = Vector2.Zero;
            for (int i = 0; i < Sections.Count; i++)
            {
                Vector2 size = Vector2.Zero;
                size = Measure(Sections[i].Header);
                // Only non-zero heights are compared. Widths may differ, and the widest one is
                // kept.
                if (size.Y > 0 && headerSize.Y > 0 && (headerSize - size).Y != 0) throw new ArgumentException("Each header must share the same height.");
                headerSize = Vector2.Max(headerSize, size);
                size = Sections[i].Count > 0 ? Measure(Sections[i][0]) : Vector2.Zero;
                if (size.Y > 0 && itemSize.Y > 0 && (itemSize - size).Y != 0) throw new ArgumentException("Each item must share the same height.");
                itemSize = Vector2.Max(itemSize, size);
            }

            Vector2 region = Size - new Vector2(Margin.Horizontal, Margin.Vertical) - titleSize - headerSize;
            Rows = Math.Max((int)Math.Floor(((region + Spacing) / (itemSize + Spacing)).Y), 1);
            // Example: 4 rows of height 90 with spacing 10 give 4*100-10 = 390. Half of the
            // leftover emptySize later offsets content to centre it vertically.
            separatorSize = Rows * (itemSize + Spacing) - Spacing;
            emptySize = region - separatorSize;
        }

        void GetRange(int index, out float position, out float min, out float max)
        {
            Vector2 min1 = Vector2.Zero, max1 = Vector2.Zero;
            for (int i = 0; i < Sections.Count; i++)
            {
                min1 += Measure(Sections[i].Separator) + Spacing;
                int rows, columns;
                // With cells that include Spacing, a section's width is columns*cell plus
                // 2.5*Spacing. ManageSections reproduces this with region minus Spacing plus
                // 3.5*Spacing.
                min1 += Measure(Sections[i], out rows, out columns) * new Vector2(columns, rows) + Spacing * (i < Sections.Count - 1 ? ExtraSpaceBetweenSections : 0f);
                // max1 stops growing at the start of section index. For -1 it stays zero; for
                // Sections.Count it becomes the full width.
                if (i < index) max1 = min1;
            }
            // min is the negative amount by which the content overflows the grid, and it is 0 when
            // the content fits. The offset is then clamped so it never passes min.
            min = -Math.Max((min1 + new Vector2(Margin.Horizontal, Margin.Vertical) - Spacing - Size).X, 0);
            max = 0;
            position = Math.Max(-max1.X, min);
        }

        bool Intersect(Vector2 position, Vector2 region, out float metric)
        {
            Vector2 start = Vector2.Max(position, Vector2.Zero);
            Vector2 end = Vector2.Min(position + region, Size);
            Vector2 min = Vector2.Min(region, Size);
            // Yields the visible fraction of the region's width within 0..Size.X. For example, a
            // region 300 wide at x=-100 in a grid 800 wide gives 200/300, about 0.67.
            metric = Vector2.Clamp((end - start) / min, Vector2.Zero, Vector2.One).X;
            return metric > 0f;
        }

        void ManageSections()
        {
            // Controls is rebuilt from scratch on every update.
            Controls.Clear();
            Vector2 titleSize, headerSize, separatorSize, emptySize;
            GetLayoutMetrics(out titleSize, out headerSize, out separatorSize, out emptySize);
            float metric;
            // Title uses headerPosition and headers use itemPosition. Neither includes the scroll
            // offset; only separatorPosition adds it.
            Vector2 origin = new Vector2(Margin.Left, Margin.Top), headerPosition = origin + new Vector2(0, 0.5f * emptySize.Y) + HeaderSpacing, itemPosition = origin + new Vector2(0, 0.5f * emptySize.Y + titleSize.Y) + HeaderSpacing, separatorPosition = origin + new Vector2(0, 0.5f * emptySize.Y + headerSize.Y + titleSize.Y) + new Vector2(position, 0);
            if (Title != null)
            {
                Title.View.Position = headerPosition;
                Controls.Add(Title.View);
            }
            for (int i = 0; i < Sections.Count; i++)
            {
                IGridSection section = Sections[i];
                if (section.Header != null)
                {
                    Vector2 size = Measure(section.Header);
                    if (Intersect(itemPosition, size, out metric))
                    {
                        section.Header.View.Position = itemPosition;
                        Controls.Add(section.Header.View);
                    }
                    itemPosition.X += (size + Spacing).X;
                }
                if (section.Separator != null)
                {
                    Vector2 size = Measure(section.Separator);
                    if (Intersect(separatorPosition, size, out metric))
                    {
                        section.Separator.View.Position = separatorPosition;
                        section.Separator.View.Size = new Size((int)section.Separator.View.Size.Width, (int)separatorSize.Y);
                        Controls.Add(section.Separator.View);
                    }
                    separatorPosition.X += (size + Spacing).X;
                }
                int rows, columns;
                Vector2 size1 = Measure(section, out rows, out columns), region = size1 * new Vector2(columns, rows) - Spacing;
                if (Intersect(separatorPosition, region, out metric))
                {
                    // Keeps only the columns overlapping the grid. Example: x=-250 with cell width
                    // 100 and rows 3 starts at floor(2.5)*3 = 6, and the end is ceil(10.5)*3 = 33,
                    // capped at Count.
                    int min = Math.Max((int)Math.Floor(((Vector2.Zero - separatorPosition) / size1).X) * rows, 0), max = Math.Min((int)Math.Ceiling(((Size - separatorPosition) / size1).X) * rows, section.Count);
                    for (int j = min; j < max; j++)
                    {
                        Controller controller = section[j];
                        viewPool.Set(controller);
                        controller.View.Position = separatorPosition + size1 * new Vector2(j / rows, j % rows);
                        // Items accept selection only while the speed is below 0.001.
                        controller.View.Selectable = Math.Abs(velocity) < 0.001;
                        Controls.Add(controller.View);
                    }
                }
                separatorPosition.X += (region + Spacing * 3.5f).X;
                // metric comes from the item intersection above. A section half visible gives its
                // header an opacity of 0.75, and an invisible one gives 0.5.
                if (section.Header != null) section.Header.View.Opacity = 0.5f + 0.5f * metric;
            }
            viewPool.CleanUp();
        }

        float SoftClamp(float x, float min, float max)
        {
            // Overshoot approaches SpringMaxOffset but never reaches it. Example: with an offset
            // of 400, an overshoot of 400 shows as 400*(1-e^-0.25), about 88.5.
            if (x < min) return min - SpringMaxOffset * (1 - (float)Math.Exp(-(min - x) / (4 * SpringMaxOffset)));
            if (x > max) return max + SpringMaxOffset * (1 - (float)Math.Exp(-(x - max) / (4 * SpringMaxOffset)));
            return x;
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            float position, min, max;
            // With no target the returned position is ignored, and only min and max are used.
            GetRange(target, out position, out min, out max);
            springSimulation.Distance = (max - min) / rate;
            float elapsedTime = (float)gameTime.ElapsedGameTime.TotalSeconds;
            if (Selections.Count > 0) this.position = SoftClamp(unclampedPosition, min, max);
            else if (target != -1)
            {
                this.position = lowPass.Solve(elapsedTime, this.position, position);
                // The target clears only when the filter output equals it exactly.
                if (position == this.position) target = -1;
            }
            else
            {
                // The state passed is (-position/rate, -velocity/rate), and the result is read
                // back in the same order.
                float p = -velocity / rate, v = -this.position / rate;
                Vector2 result = springSimulation.Solve(new Vector2(0, elapsedTime), new Vector2(v, p), 1);
                this.position = -result.X * rate;
                velocity = -result.Y * rate;
                if (this.position < min || this.position > max)
                {
                    // Once the spring reverses direction outside the range, it is stopped and
                    // handed to easing. Past max the target is the first section; below min it is
                    // Sections.Count, which GetRange resolves to min, the far end.
                    if (Math.Sign(p) != Math.Sign(result.Y))
                    {
                        velocity = 0;
                        target = this.position > max ? 0 : Sections.Count;
                    }
                }
            }
            ManageSections();
        }
    }
}
