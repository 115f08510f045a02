/*
 * Extends the song tile with a dark band inset one margin from the top corner, holding two
 * single-line description labels in the small font. Setting the description texts drives the band:
 * the first description decides whether the band is visible, and the second decides its height.
 * Initialize sizes the band and places both labels. It reads description1's font, so LoadContent
 * must run first.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using System;

using DalviLia.Framework.Forms;
using DalviLia.Framework.Graphics;

using PrinoZa.MenuLayer;
using PrinoZa.MenuLayer.Screens.Common;

namespace PrinoZa.Grid.Views
{
    /// <summary>
    /// Grid tile with an extra dark band at the top showing up to two description lines.
    /// </summary>
    public class DetailItem : GridItem
    {
        #region Fields
        /// <summary>
        /// Both description labels are added to this band's Controls, not to the tile's.
        /// </summary>
        private Bar detailBackground;
        private Label description1;
        private Label description2;
        #endregion
        
        #region Properties
        public string Description1
        {
            get
            {
                return description1.Text;
            }
            set
            {
                description1.Text = value;
            }
        }

        public string Description2
        {
            get
            {
                return description2.Text;
            }
            set
            {
                description2.Text = value;
            }
        }
        #endregion

        #region Methods
        public DetailItem()
        {
            detailBackground = new Bar(ScreenManager);
            detailBackground.TintColor = Color.Black;
            detailBackground.Opacity = 0.55f;
            Controls.Add(detailBackground);

            description1 = new Label();
            description1.MaxLines = 1;
            detailBackground.Controls.Add(description1);

            description2 = new Label();
            description2.MaxLines = 1;
            detailBackground.Controls.Add(description2);

            // The handlers are attached last, so the band's look follows the texts only from their
            // first assignment after construction.
            description1.TextChanged += Description1_TextChanged;
            description2.TextChanged += Description2_TextChanged;
        }

        private void Description1_TextChanged(object sender, EventArgs e)
        {
            // The band is shown only when the first description has text.
            this.detailBackground.Visible = !string.IsNullOrEmpty(this.Description1);
        }

        private void Description2_TextChanged(object sender, EventArgs e)
        {
            // Same 800-wide design scale as the tile, so a 1280-wide screen gives 1.6.
            float f = ScreenManager.ContentResolution.Width / 800f;

            // The band is 20 units high for one line and 36 units when the second description is
            // present.
            this.detailBackground.Size = new Vector2(detailBackground.Size.Width, (string.IsNullOrEmpty(this.Description2) ? 20 : 36) * f);
        }

        public override void Initialize()
        {
            base.Initialize();
            float ratio = ScreenManager.ContentResolution.Width / 800f;

            // The band starts at the one-line height of 20 scaled units, which is 20 at 800 wide
            // and 32 at 1280. Later Description2 changes resize it and keep this width.
            detailBackground.Size = new Vector2(Size.Width - 2 * Menu.MarginPixels, 20 * ratio);
            detailBackground.Position = new Vector2(Menu.MarginPixels, Menu.MarginPixels);

            description1.Position = new Vector2(Menu.MarginPixels, Menu.MarginPixels);
            // Needs description1's font, so this relies on LoadContent having run before
            // Initialize.
            description2.Position = description1.Position + new Vector2(0, description1.Font.LineSpacing);

            // With the band one margin in on each side, the text width is the tile width minus
            // four margins.
            description1.MaxWidth = (int)(detailBackground.Size.Width - 2 * Menu.MarginPixels);
            description2.MaxWidth = description1.MaxWidth;
        }

        protected override void LoadContent()
        {
            base.LoadContent();
            description1.Font = Game.Content.Load<SpriteFont>("Fonts/Small");
            description2.Font = Game.Content.Load<SpriteFont>("Fonts/Small");
        }
        #endregion
    }
}
