/*
 * Puts a centred rating label over a LabelItem's tile icon, exposes its text and colour, and loads
 * the small font for it. The label's position follows the icon's size. It is recomputed on every
 * resize and when the item's initialization state changes.
 */
namespace PrinoZa.Grid.Views
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using global::PrinoZa.MenuLayer;
    using global::PrinoZa.MenuLayer.Screens.Common;
    using DalviLia.Framework.Forms;

    public class  SheetDetailRatingItem : LabelItem 
    {
        #region Fields

        private Label ratingLabel;

        #endregion

        #region Properties

        public string RatingLabel
        {
            get { return this.ratingLabel.Text; }
            set
            {
                this.ratingLabel.Text = value;
            }
        }

        public Color RatingColor
        {
            get { return this.ratingLabel.TintColor; }
            set
            {
                this.ratingLabel.TintColor = value;
            }
        }

        #endregion

        #region Constructors

        public SheetDetailRatingItem()
        {
            this.ratingLabel = new Label();
            this.ratingLabel.HorizontalAlignment = HorizontalAlignment.Center;
            this.ratingLabel.VerticalAlignment = VerticalAlignment.Center;
            this.TileIcon.Controls.Add(this.ratingLabel);
            // Both subscriptions share one handler because the position depends only on
            // TileIcon.Size, which may change after construction.
            this.InitializedChanged += TileIcon_SizeChanged;
            this.TileIcon.SizeChanged += TileIcon_SizeChanged;
        }

        #endregion

        #region Methods

        private void TileIcon_SizeChanged(object sender, System.EventArgs e)
        {
            // Horizontal centre of the icon, raised two margins above its vertical centre; e.g. an
            // 80×80 icon with a 3-pixel margin gives (40, 34).
            this.ratingLabel.Position = new Vector2((float)this.TileIcon.Size.Width / 2, (float)this.TileIcon.Size.Height / 2 - 2 * Menu.MarginPixels);
        }

        protected override void LoadContent()
        {
            base.LoadContent();
            // The font is assigned only after the base class has loaded its content.
            this.ratingLabel.Font = Game.Content.Load<SpriteFont>("Fonts/Small");
        }
        #endregion
    }
}
