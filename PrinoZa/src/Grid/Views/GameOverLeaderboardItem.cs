/*
 * Adds a centred rank label on top of a LabelItem's tile icon, and exposes the label's text and
 * colour through this item. The label's position is worked out from the icon's current size. It is
 * recomputed when the item's initialization state changes and again on each icon resize, so it
 * stays anchored to the icon.
 */
namespace PrinoZa.Grid.Views
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using DalviLia.Framework.Forms;
    using global::PrinoZa.MenuLayer;
    using global::PrinoZa.MenuLayer.Screens.Common;

    public class  GameOverLeaderboardItem : LabelItem 
    {
        #region Fields

        private Label rankLabel;

        #endregion

        #region Properties

        public string RankLabel
        {
            get { return this.rankLabel.Text; }
            set
            {
                this.rankLabel.Text = value;
            }
        }

        public Color RankColor
        {
            get { return this.rankLabel.TintColor; }
            set
            {
                this.rankLabel.TintColor = value;
            }
        }

        #endregion

        #region Constructors

        public GameOverLeaderboardItem()
        {
            this.rankLabel = new Label();
            this.rankLabel.HorizontalAlignment = HorizontalAlignment.Center;
            this.rankLabel.VerticalAlignment = VerticalAlignment.Center;
            this.TileIcon.Controls.Add(this.rankLabel);
            // Both events run the same handler because the position depends only on TileIcon.Size,
            // which may be set or changed after this constructor runs.
            this.InitializedChanged += TileIcon_SizeChanged;
            this.TileIcon.SizeChanged += TileIcon_SizeChanged;
        }

        #endregion

        #region Methods

        private void TileIcon_SizeChanged(object sender, System.EventArgs e)
        {
            // Horizontal centre of the icon, lifted eight margins above its vertical centre; e.g.
            // a 100×100 icon with a 2-pixel margin puts the label at (50, 34).
            this.rankLabel.Position = new Vector2((float)this.TileIcon.Size.Width / 2, (float)this.TileIcon.Size.Height / 2 - 8f * Menu.MarginPixels);
        }

        protected override void LoadContent()
        {
            base.LoadContent();
            // The font is only assigned here, after the base class has loaded its own content, so
            // the label has no font before LoadContent runs.
            this.rankLabel.Font = Game.Content.Load<SpriteFont>("Fonts/Small");
        }
        #endregion
    }
}
