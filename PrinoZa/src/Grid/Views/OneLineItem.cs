/*
 * Basic grid tile: a half-transparent black frame around a tile icon, with a black caption strip
 * below holding up to two lines of small text. Initialize sizes everything from the content
 * resolution's width relative to 800, giving a 128×145 tile at that width. The icon gets whatever
 * height the caption strip and margins leave. The caption is re-placed on each text change and
 * when the initialization state changes, so one-line text sits lower than wrapped text. Subclasses
 * put their own controls into TileIcon.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using PrinoZa.MenuLayer;
using PrinoZa.MenuLayer.Screens.Common;
using DalviLia.Framework.Forms;

namespace PrinoZa.Grid.Views
{
    public class OneLineItem : UIElement
    {
        #region Fields
        private Bar background;
        private Bar textBackground;
        private Label label;
        #endregion

        #region Properties
        /// <summary>
        /// Public so subclasses such as MessageItem can add children to it; its size is only final
        /// after Initialize.
        /// </summary>
        public TileIconControl TileIcon { get; private set; }

        public TapBehavior TapBehavior { get; private set; }

        public string Text
        {
            get { return this.label.Text; }
            set { this.label.Text = value; }
        }
        #endregion

        #region Constructors
        public OneLineItem()
        {
            this.Selectable = true;

            this.background = new Bar(this.ScreenManager);
            this.background.TintColor = Color.Black;
            this.background.Opacity = 0.55f;
            this.Controls.Add(this.background);

            this.TileIcon = new TileIconControl(this.ScreenManager);
            this.TileIcon.Opacity = 0.85f;
            this.Controls.Add(this.TileIcon);

            this.textBackground = new Bar(this.ScreenManager);
            this.textBackground.TintColor = Color.Black;
            this.Controls.Add(this.textBackground);

            this.label = new Label();
            this.label.MaxLines = 2;
            this.textBackground.Controls.Add(this.label);

            this.TapBehavior = new TapBehavior(this);
            this.Controls.Add(this.TapBehavior);

            this.label.TextChanged += Label_TextChanged;
            // The same handler also runs when the initialization state changes, so a caption whose
            // text was set before initialization is still placed.
            this.InitializedChanged += Label_TextChanged;
        }
        #endregion

        #region Methods
        private void Label_TextChanged(object sender, System.EventArgs e)
        {
            // Before LoadContent assigns a font, the font is null and the half-line offset is
            // taken as zero.
            var height = this.label.Font == null ? 0 : this.label.Font.LineSpacing;
            // One-line text is pushed down half a line so it sits in the middle of the two-line
            // strip; e.g. with a line spacing of 20 it starts at margin + 10, while wrapped text
            // starts at the margin.
            this.label.Position = new Vector2(Menu.MarginPixels, Menu.MarginPixels + (this.label.Lines > 1 ? 0 : height / 2f));
        }

        public override void Initialize()
        {
            base.Initialize();
            var res = this.ScreenManager.ContentResolution;
            var resFactor = res.Width / 800f;
            this.Size = new Vector2(128 * resFactor, 145 * resFactor);

            this.background.Size = this.Size;
            this.textBackground.Size = new Vector2(this.Size.Width - 2 * Menu.MarginPixels, 36 * resFactor);
            this.textBackground.Position = new Vector2(Menu.MarginPixels, this.Size.Height - this.textBackground.Size.Height - Menu.MarginPixels);

            this.TileIcon.Position = new Vector2(Menu.MarginPixels, Menu.MarginPixels);
            // The icon gets the height left after two margins and the 36-unit caption strip; at
            // resFactor 1 with a 2-pixel margin that is 145 - 4 - 36 = 105.
            this.TileIcon.Size = new Vector2(this.Size.Width - 2 * Menu.MarginPixels, this.Size.Height - 2 * Menu.MarginPixels - this.textBackground.Size.Height);
            this.label.MaxWidth = (int)(this.textBackground.Size.Width - 2 * Menu.MarginPixels);
        }

        protected override void LoadContent()
        {
            base.LoadContent();
            this.label.Font = this.Game.Content.Load<SpriteFont>("Fonts/Small");
        }
        #endregion
    }
}
