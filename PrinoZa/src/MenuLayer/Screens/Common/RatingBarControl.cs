/*
 * Draws a five-star rating bar: each star is a dimmed black back image with a front image over it.
 * The rating is rounded to the nearest half, and each front is shown full, cropped to its left
 * half or hidden. Fronts refresh on initialization and on each rating change, and star positions
 * follow the control's size.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;
using DalviLia.Framework.Forms;
using DalviLia.Framework.Graphics;

namespace PrinoZa.MenuLayer.Screens.Common
{
    public class RatingBarControl : Control
    {
        private Texture2D texture;

        private List<PictureBox> ratingFronts;

        private List<PictureBox> ratingBacks;

        private float rating;

        public float Rating
        {
            get
            {
                return this.rating;
            }
            
            set
            {
                // RatingChanged is raised only when the value actually changes.
                if (this.rating != value)
                {
                    this.rating = value;
                    this.RatingChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public event EventHandler RatingChanged;

        public RatingBarControl(ScreenManager screenManager)
            : base(screenManager)
        {
            this.AutoSize = false;
            this.ratingFronts = new List<PictureBox>(5);
            this.ratingBacks = new List<PictureBox>(5);
            for (int i = 0; i < 5; ++i)
            {
                PictureBox backBox = new PictureBox(this.ScreenManager);
                backBox.Opacity = 0.55f;
                backBox.TintColor = Color.Black;
                this.ratingBacks.Add(backBox);
                this.Controls.Add(backBox);

                PictureBox frontBox = new PictureBox(this.ScreenManager);
                this.ratingFronts.Add(frontBox);
                this.Controls.Add(frontBox);
            }

            // Initialization also triggers both handlers, so the stars are laid out and filled
            // once the control is ready.
            this.InitializedChanged += this.RatingBar_RatingChanged;
            this.RatingChanged += this.RatingBar_RatingChanged;
            this.InitializedChanged += this.RatingBarControl_SizeChanged;
            this.SizeChanged += this.RatingBarControl_SizeChanged;
        }

        private void RatingBar_RatingChanged(object sender, EventArgs e)
        {
            // Rounds to halves, e.g. 3.3 gives 3.5: stars 0 to 2 are full, star 3 is half and star
            // 4 hidden. Math.Round rounds ties to even, so 1.25 gives 1.0.
            var rating = (int)Math.Round(this.Rating * 2) / 2.0f;
            for (int i = 0; i < this.ratingFronts.Count; ++i)
            {
                if (i >= rating)
                {
                    this.ratingFronts[i].Visible = false;
                }
                else if (i > rating - 1)
                {
                    this.ratingFronts[i].Visible = true;
                    // The texture is null until LoadContent, so before then only visibility is
                    // updated.
                    if (this.texture != null)
                        this.ratingFronts[i].BackgroundImage = new Sprite(this.texture, new Rectangle(0, 0, this.texture.Width / 2, this.texture.Height));
                }
                else
                {
                    this.ratingFronts[i].Visible = true;
                    if (this.texture != null)
                        this.ratingFronts[i].BackgroundImage = new Sprite(this.texture);
                }
            }
        }

        private void RatingBarControl_SizeChanged(object sender, EventArgs e)
        {
            // Splits the width inside the side margins into five slots, e.g. width 300 and margin
            // 10 give 56 each, so stars start at 10, 66, 122 and so on.
            float width = (this.Size.Width - 2 * Menu.MarginPixels) / 5.0f;
            for (int i = 0; i < this.ratingFronts.Count; ++i)
            {
                this.ratingFronts[i].Position = new Vector2(Menu.MarginPixels + width * i, Menu.MarginPixels);
                this.ratingBacks[i].Position = this.ratingFronts[i].Position;
            }
        }

        protected override void LoadContent()
        {
            base.LoadContent();
            // Backs take the full texture once; the fronts get theirs in RatingBar_RatingChanged.
            this.texture = this.Game.Content.Load<Texture2D>("Menu/Common/Rating");
            for (int i = 0; i < this.ratingBacks.Count; ++i)
            {
                this.ratingBacks[i].BackgroundImage = new Sprite(this.texture);
            }
        }
    }
}
