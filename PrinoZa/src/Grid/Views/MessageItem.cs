/*
 * Extends OneLineItem with a multi-line description drawn inside its tile icon, keeping the base
 * tile's frame, caption and tap handling.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using PrinoZa.MenuLayer;
using DalviLia.Framework.Forms;

namespace PrinoZa.Grid.Views
{
    public class MessageItem : OneLineItem
    {
        #region Fields
        private Label description;
        #endregion

        #region Properties
        public string Description
        {
            get { return this.description.Text; }
            set { this.description.Text = value; }
        }
        #endregion

        #region Constructors
        public MessageItem()
        {
            this.description = new Label();
            // The description wraps to at most five lines.
            this.description.MaxLines = 5;
            this.TileIcon.Controls.Add(this.description);
        }
        #endregion

        #region Methods
        public override void Initialize()
        {
            base.Initialize();
            // base.Initialize sizes TileIcon first, so the width read here is final; the text
            // starts one margin in from the icon's top-left corner and may use the icon's width
            // minus both margins.
            this.description.Position = new Vector2(Menu.MarginPixels, Menu.MarginPixels);
            this.description.MaxWidth = (int)(this.TileIcon.Size.Width - 2 * Menu.MarginPixels);
        }

        protected override void LoadContent()
        {
            base.LoadContent();
            this.description.Font = this.Game.Content.Load<SpriteFont>("Fonts/Small");
        }
        #endregion
    }
}
