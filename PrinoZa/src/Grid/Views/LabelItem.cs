/*
 * Extends GridItem with a centred, bottom-aligned caption of up to two lines placed inside the
 * tile icon, with the icon image moved to the top. The caption handler runs on initialisation
 * changes and whenever the caption resizes. It widens the icon's margin and lowers the caption
 * when the text wraps to two lines, or uses a spacing-sized margin and a higher caption for one
 * line.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using PrinoZa.MenuLayer;

using System;

using DalviLia.Framework.Forms;
using DalviLia.Framework.Graphics;

namespace PrinoZa.Grid.Views
{
    public class LabelItem : GridItem
    {
        #region Fields
        Label label;
        #endregion

        #region Properties
        public string IconLabel
        {
            get
            {
                return label.Text;
            }
            set
            {
                label.Text = value;
            }
        }
        #endregion

        #region Methods
        public LabelItem() : base()
        {
            Selectable = true;

            label = new Label();
            label.HorizontalAlignment = HorizontalAlignment.Center;
            label.VerticalAlignment = VerticalAlignment.Bottom;
            label.MaxLines = 2;
            TileIcon.Controls.Add(label);

            TileIcon.IconVerticalAlignment = VerticalAlignment.Top;

            this.InitializedChanged += Label_SizeChanged;
            label.SizeChanged += Label_SizeChanged;
        }

        private void Label_SizeChanged(object sender, EventArgs e)
        {
            // A two-line caption sits one margin above the icon's bottom and gets double the icon
            // margin. A single line sits two margins up and uses one spacing of margin.
            if (label.Lines > 1)
            {
                this.TileIcon.MarginPixels = 2 * Menu.MarginPixels;
                label.Position = new Vector2(this.TileIcon.Size.Width / 2, this.TileIcon.Size.Height - Menu.MarginPixels);
            }
            else
            {
                this.TileIcon.MarginPixels = Menu.SpacingPixels;
                label.Position = new Vector2(this.TileIcon.Size.Width / 2, this.TileIcon.Size.Height - 2 * Menu.MarginPixels);
            }
        }

        public override void Initialize()
        {
            base.Initialize();

            // This runs after base.Initialize, so TileIcon.Size is already final when the caption
            // width is derived from it.
            label.MaxWidth = (int)(this.TileIcon.Size.Width - 2 * Menu.MarginPixels);
        }

        protected override void LoadContent()
        {
            base.LoadContent();

            label.Font = Game.Content.Load<SpriteFont>("Fonts/Small");
        }
        #endregion
    }
}
