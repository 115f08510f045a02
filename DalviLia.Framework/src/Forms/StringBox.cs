/*
 * Shows a framework String as one block of text and resizes itself whenever the string or the font
 * changes.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using DalviLia.Framework.Text;

namespace DalviLia.Framework.Forms
{
    public class StringBox : Control
    {
        #region Constructors

        public StringBox(ScreenManager screenManager) :
            base(screenManager)
        {
            this.String = new DalviLia.Framework.Text.String();

            this.String.Changed += this.Resize;
            this.FontChanged += this.Resize;
        }

        #endregion

        #region Properties

        public DalviLia.Framework.Text.String String { get; private set; }

        #endregion

        #region Methods

        private void Resize(object sender, EventArgs e)
        {
            this.Size = this.Resize();
        }

        protected override Size Resize()
        {
            // With AutoSize the size is the measured text plus Margin.Horizontal and
            // Margin.Vertical; without a font only the margins remain.
            if (this.AutoSize)
                return this.Font != null ? (Size)this.Font.MeasureString(this.String.stringBuilder) + new Size(this.Margin.Horizontal, this.Margin.Vertical) : new Size(this.Margin.Horizontal, this.Margin.Vertical);
            else
                return base.Resize();
        }

        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);

            // Subtracting the top-left margin from the origin shifts the text right and down by
            // that margin.
            if (this.Font != null)
                this.SpriteBatch.DrawString(this.GlobalTransform, this.Font, this.String, this.Position, this.Color, this.Rotation, this.Origin - new Vector2(this.Margin.Left, this.Margin.Top), this.Scale, SpriteEffects.None, 0);
        }

        #endregion
    }
}
