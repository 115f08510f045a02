/*
 * Wide grid tile built from the same layers as OneLineItem: a translucent black frame, a
 * WideTileIconControl for content, and a black caption strip at the bottom. The strip carries two
 * one-line labels, Line1 on the left and Line2 right-aligned, both vertically centred. Initialize
 * scales all sizes by the content resolution's width over 800. Subclasses such as OnOffItem can
 * rely on WideTileIcon having its size once base.Initialize returns.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using PrinoZa.MenuLayer;
using PrinoZa.MenuLayer.Screens.Common;
using DalviLia.Framework.Forms;

namespace PrinoZa.Grid.Views
{
    public class WideItem : UIElement
    {
        #region Fields
        private Bar background;
        private Bar textBackground;
        private Label label1;
        private Label label2;
        #endregion

        #region Properties
        /// <summary>
        /// Exposed so subclasses can place their own controls in it; its size is set in Initialize.
        /// </summary>
        public WideTileIconControl WideTileIcon { get; private set; }

        public TapBehavior TapBehavior { get; private set; }

        public string Line1
        {
            get { return this.label1.Text; }
            set { this.label1.Text = value; }
        }

        public string Line2
        {
            get { return this.label2.Text; }
            set { this.label2.Text = value; }
        }
        #endregion

        #region Constructors
        public WideItem()
        {
            this.Selectable = true;

            this.background = new Bar(this.ScreenManager);
            this.background.TintColor = Color.Black;
            this.background.Opacity = 0.55f;
            this.Controls.Add(this.background);

            this.WideTileIcon = new WideTileIconControl(this.ScreenManager);
            this.WideTileIcon.Opacity = 0.85f;
            this.Controls.Add(this.WideTileIcon);

            this.textBackground = new Bar(this.ScreenManager);
            this.textBackground.TintColor = Color.Black;
            this.Controls.Add(this.textBackground);

            this.label1 = new Label();
            this.label1.MaxLines = 1;
            this.label1.VerticalAlignment = VerticalAlignment.Center;
            this.textBackground.Controls.Add(this.label1);

            this.label2 = new Label();
            this.label2.MaxLines = 1;
            // Right alignment anchors Line2's right edge at the position set in Initialize, so
            // longer text grows leftward from the strip's far edge.
            this.label2.HorizontalAlignment = HorizontalAlignment.Right;
            this.label2.VerticalAlignment = VerticalAlignment.Center;
            this.textBackground.Controls.Add(this.label2);

            this.TapBehavior = new TapBehavior(this);
            this.Controls.Add(this.TapBehavior);
        }
        #endregion

        #region Methods
        public override void Initialize()
        {
            base.Initialize();
            var res = this.ScreenManager.ContentResolution;
            var resFactor = res.Width / 800f;
            // At a content width of 800 this is 271×145; at 1200 it is 406.5×217.5.
            this.Size = new Vector2(271 * resFactor, 145 * resFactor);

            this.background.Size = this.Size;
            this.textBackground.Size = new Vector2(this.Size.Width - 2 * Menu.MarginPixels, 36 * resFactor);
            // The strip is 36 scaled units tall and sits one margin above the bottom edge.
            this.textBackground.Position = new Vector2(Menu.MarginPixels, this.Size.Height - this.textBackground.Size.Height - Menu.MarginPixels);

            this.WideTileIcon.Position = new Vector2(Menu.MarginPixels, Menu.MarginPixels);
            // The icon takes the leftover height: the total minus two margins minus the strip.
            this.WideTileIcon.Size = new Vector2(this.Size.Width - 2 * Menu.MarginPixels, this.Size.Height - 2 * Menu.MarginPixels - this.textBackground.Size.Height);

            // Both labels are placed at half the strip's height; Line1 starts one margin from the
            // left, and Line2 ends one margin from the right.
            this.label1.Position = new Vector2(Menu.MarginPixels, this.textBackground.Size.Height / 2);
            this.label2.Position = new Vector2(this.textBackground.Size.Width - Menu.MarginPixels, this.textBackground.Size.Height / 2);
        }

        protected override void LoadContent()
        {
            base.LoadContent();
            this.label1.Font = this.Game.Content.Load<SpriteFont>("Fonts/Small");
            this.label2.Font = this.Game.Content.Load<SpriteFont>("Fonts/Small");
        }
        #endregion
    }
}
