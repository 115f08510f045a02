/*
 * Grid tile that shows a sheet image as the icon background. A translucent black header strip at
 * the top holds a centred rating bar above the author's name, and a details corner is pinned to
 * the bottom-right. The header is shown only while AuthorName has text, and this is checked each
 * time the name changes. Unlike the other tiles, its overall Size comes from the base class's
 * initialization, and Initialize lays out the children from that size.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using PrinoZa.MenuLayer.Screens.Common;
using DalviLia.Framework.Forms;
using PrinoZa.MenuLayer;
using System;

namespace PrinoZa.Grid.Views
{
    public class SheetItem : GridItem
    {
        #region Fields
        private Bar sheetBackground;
        /// <summary>
        /// Child of the header strip, so its position is relative to the strip and it is hidden
        /// along with it.
        /// </summary>
        private RatingBarControl ratingBar;
        private Label label;
        #endregion

        #region Properties
        public DetailsCorner DetailsCorner { get; private set; }

        public string AuthorName
        {
            get { return this.label.Text; }
            set { this.label.Text = value; }
        }

        public float Rating
        {
            get { return this.ratingBar.Rating; }
            set { this.ratingBar.Rating = value; }
        }
        #endregion

        #region Constructors
        public SheetItem()
        {
            this.sheetBackground = new Bar(this.ScreenManager);
            this.sheetBackground .TintColor = Color.Black;
            this.sheetBackground .Opacity = 0.55f;
            this.Controls.Add(this.sheetBackground);

            this.ratingBar = new RatingBarControl(this.ScreenManager);
            this.ratingBar.HorizontalAlignment = HorizontalAlignment.Center;
            this.sheetBackground .Controls.Add(this.ratingBar);

            this.label = new Label();
            this.label.MaxLines = 1;
            this.sheetBackground .Controls.Add(this.label);

            this.DetailsCorner = new DetailsCorner(this.ScreenManager);
            this.DetailsCorner.HorizontalAlignment = HorizontalAlignment.Right;
            this.DetailsCorner.VerticalAlignment = VerticalAlignment.Bottom;
            this.Controls.Add(this.DetailsCorner);

            this.TileIcon.ImageAsBackground = true;
            // Header visibility is re-evaluated only here, whenever the name label's text changes.
            this.label.TextChanged += Label_TextChanged;
        }
        #endregion

        #region Methods
        private void Label_TextChanged(object sender, System.EventArgs e)
        {
            // A null or empty author name hides the whole header, rating bar included, since both
            // are its children.
            this.sheetBackground.Visible = !string.IsNullOrEmpty(this.AuthorName);
        }

        public override void Initialize()
        {
            // Size is read below, so base.Initialize must run first.
            base.Initialize();

            var res = this.ScreenManager.ContentResolution;
            var resFactor = res.Width / 800f;

            // The header spans the tile minus both margins and is 45 units tall scaled by
            // resFactor; at a 1600-wide resolution that is 90.
            this.sheetBackground.Size = new Vector2(this.Size.Width - 2 * Menu.MarginPixels, 45 * resFactor);
            this.sheetBackground.Position = new Vector2(Menu.MarginPixels, Menu.MarginPixels);

            // Centred by its alignment at half the tile's width, at the top of the header.
            this.ratingBar.Position = new Vector2(this.Size.Width / 2, 0);
            this.ratingBar.Size = new Size(this.Size.Width, (int)(25 * resFactor));

            // The name sits one margin below the rating bar and is kept to one line no wider than
            // the header minus its margins.
            this.label.Position = new Vector2(Menu.MarginPixels, this.ratingBar.Size.Height + Menu.MarginPixels);
            this.label.MaxWidth = (int)(this.sheetBackground.Size.Width - 2 * Menu.MarginPixels);

            // With right and bottom alignment, this puts the corner's bottom-right point one
            // margin in from the tile's bottom-right corner.
            this.DetailsCorner.Position = new Vector2(this.Size.Width - Menu.MarginPixels, this.Size.Height - Menu.MarginPixels);
        }

        protected override void LoadContent()
        {
            base.LoadContent();
            this.label.Font = this.Game.Content.Load<SpriteFont>("Fonts/Small");
        }
        #endregion
    }
}
