/*
 * Fixed-size leaderboard tile: a half-transparent black background holds an inset coloured fill
 * bar, and three text lines sit on that fill. Two lines sit side by side near the top and one is
 * centred near the bottom. All sizes scale with the content resolution's width relative to 800.
 * The constructor only builds and nests the controls, so the layout is valid only after
 * Initialize. Taps are handled by a TapBehavior child that is exposed for callers, and the fill's
 * tint comes from FillColor.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using PrinoZa.ModalLayer;
using PrinoZa.MenuLayer;
using PrinoZa.MenuLayer.Screens.Common;
using DalviLia.Framework.Forms;

namespace PrinoZa.Grid.Views
{
    public class LeaderboardItem : UIElement
    {
        #region Fields
        /// <summary>
        /// Black at 55% opacity and sized to cover the whole item, so it shows as a border around
        /// the inset fill.
        /// </summary>
        private Bar background;
        /// <summary>
        /// Takes the caller's FillColor at 85% opacity and parents all three labels, so their
        /// positions are relative to the fill, not the item.
        /// </summary>
        private Bar fill;
        private Label label1;
        private Label label2;
        private Label label3;
        #endregion

        #region Properties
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
        
        public string Line3
        {
            get { return this.label3.Text; }
            set { this.label3.Text = value; }
        }

        public Color FillColor
        {
            get { return this.fill.TintColor; }
            set { this.fill.TintColor = value; }
        }
        #endregion

        #region Constructors
        public LeaderboardItem()
        {
            this.Selectable = true;

            this.background = new Bar(ScreenManager);
            this.background.TintColor = Color.Black;
            this.background.Opacity = 0.55f;
            this.Controls.Add(this.background);

            this.fill = new Bar(ScreenManager);
            this.fill.Opacity = 0.85f;
            this.Controls.Add(this.fill);

            this.label1 = new Label();
            this.label1.HorizontalAlignment = HorizontalAlignment.Center;
            this.label1.VerticalAlignment = VerticalAlignment.Center;
            this.fill.Controls.Add(this.label1);

            this.label2 = new Label();
            this.label2.HorizontalAlignment = HorizontalAlignment.Center;
            this.label2.VerticalAlignment = VerticalAlignment.Center;
            this.fill.Controls.Add(this.label2);

            this.label3 = new Label();
            // The bottom line is limited to one line here and, in Initialize, to the fill's width
            // minus both margins.
            this.label3.MaxLines = 1;
            this.label3.HorizontalAlignment = HorizontalAlignment.Center;
            this.label3.VerticalAlignment = VerticalAlignment.Center;
            this.fill.Controls.Add(this.label3);

            this.TapBehavior = new TapBehavior(this);
            this.Controls.Add(this.TapBehavior);
        }
        #endregion

        #region Methods
        public override void Initialize()
        {
            base.Initialize();
            var res = this.ScreenManager.ContentResolution;
            // Scale factor against an 800-wide layout: at a width of 1280 it is 1.6, giving a
            // 204.8×104 item.
            var resFactor = res.Width / 800f;
            this.Size = new Vector2(128 * resFactor, 65 * resFactor);

            this.background.Size = this.Size;

            this.fill.Position = new Vector2(Menu.MarginPixels, Menu.MarginPixels);
            // Inset by one margin on every side, leaving the black background visible around the
            // fill.
            this.fill.Size = new Vector2(this.Size.Width - 2 * Menu.MarginPixels, this.Size.Height - 2 * Menu.MarginPixels);

            this.label1.Position = new Vector2(25 * resFactor, this.fill.Size.Height * 0.3f);
            this.label2.Position = new Vector2(this.fill.Size.Width - 50 * resFactor, this.fill.Size.Height * 0.3f);
            this.label3.Position = new Vector2(this.fill.Size.Width / 2, this.fill.Size.Height * 0.75f);
            this.label3.MaxWidth = (int)(this.fill.Size.Width - 2 * Menu.MarginPixels);
        }

        protected override void LoadContent()
        {
            base.LoadContent();
            this.label1.Font = this.Game.Content.Load<SpriteFont>("Fonts/Medium");
            this.label2.Font = this.Game.Content.Load<SpriteFont>("Fonts/Small");
            this.label3.Font = this.Game.Content.Load<SpriteFont>("Fonts/Small");
        }
        #endregion
    }
}
