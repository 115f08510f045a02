/*
 * A selectable button sized from the content resolution. It is built from a dark translucent
 * background bar, an inset fill bar holding a centred icon and a one-line label, and a tap
 * behaviour. Its public properties pass straight through to those child controls. A layout
 * handler, run when the button's size or the icon image changes, stretches the background, insets
 * the fill by the menu margin on every side, places the icon near the fill's left edge and shifts
 * the label right when an icon is present. LoadContent supplies a default font only when none has
 * been set.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using System;

using DalviLia.Framework.Forms;
using DalviLia.Framework.Graphics;

using PrinoZa.MenuLayer;

namespace PrinoZa.Grid.Views
{
    public class ButtonItem : UIElement
    {
        #region Fields
        private Bar background;
        private Bar fill;
        private PictureBox icon;
        private Label label;
        #endregion

        #region Properties
        public TapBehavior TapBehavior { get; private set; }

        public Color FillColor
        {
            get
            {
                return fill.TintColor;
            }
            set
            {
                fill.TintColor = value;
            }
        }

        public float FillOpacity
        {
            get
            {
                return fill.Opacity;
            }
            set
            {
                fill.Opacity = value;
            }
        }
        
        public Sprite IconSprite
        {
            get
            {
                return icon.BackgroundImage;
            }
            set
            {
                icon.BackgroundImage = value;
            }
        }

        public Color IconColor
        {
            get
            {
                return icon.TintColor;
            }
            set
            {
                icon.TintColor = value;
            }
        }

        public string Label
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

        public Color LabelColor
        {
            get
            {
                return label.TintColor;
            }
            set
            {
                label.TintColor = value;
            }
        }
        
        public float LabelScale
        {
            get
            {
                return label.Scale;
            }
            set
            {
                label.Scale = value;
            }
        }

        public SpriteFont SpriteFont
        {
            get
            {
                return label.Font;
            }
            set
            {
                label.Font = value;
            }
        }

        #endregion

        #region Methods
        public ButtonItem()
        {
            Selectable = true;

            // Scale factor against an 800-wide design, so a 1280 screen gives 1.6. At f = 1 the
            // button is 200 by 50.
            float f = ScreenManager.ContentResolution.Width / 800f;

            Size = new Vector2(200 * f, 50 * f);

            background = new Bar(ScreenManager);
            background.TintColor = Color.Black;
            background.Opacity = 0.55f;
            Controls.Add(background);

            fill = new Bar(ScreenManager);
            fill.Opacity = 0.85f;
            Controls.Add(fill);

            icon = new PictureBox(ScreenManager);
            icon.HorizontalAlignment = HorizontalAlignment.Center;
            icon.VerticalAlignment = VerticalAlignment.Center;
            // Icon and label belong to fill, and their positions below are computed from fill's
            // size rather than the button's.
            fill.Controls.Add(icon);

            label = new Label();
            label.MaxLines = 1;
            label.HorizontalAlignment = HorizontalAlignment.Center;
            label.VerticalAlignment = VerticalAlignment.Center;
            fill.Controls.Add(label);

            TapBehavior = new TapBehavior(this);
            Controls.Add(TapBehavior);
            
            this.SizeChanged += ButtonItem_SizeChanged;

            // Changing the icon image reruns layout so the label moves between its centred and
            // shifted positions.
            icon.BackgroundImageChanged += ButtonItem_SizeChanged;
        }

        private void ButtonItem_SizeChanged(object sender, EventArgs e)
        {
            background.Size = Size;
            fill.Position = new Vector2(Menu.MarginPixels, Menu.MarginPixels);
            // Example: at f = 1 with a margin of m, the fill is placed at (m, m) and measures 200
            // - 2m by 50 - 2m.
            fill.Size = new Vector2(Size.Width - 2 * Menu.MarginPixels, Size.Height - 2 * Menu.MarginPixels);

            // The icon is centred on this point, two spacings in from the fill's left edge and
            // halfway down.
            icon.Position = new Vector2(2 * Menu.SpacingPixels, fill.Size.Height / 2);

            // Without an icon the label sits at the exact centre of the fill.
            if (IconSprite == null)
            {
                label.Position = new Vector2(fill.Size.Width / 2, fill.Size.Height / 2);
            }
            else
            {
                // With an icon, the label's centre moves 1.5 spacings right to leave room for the
                // icon on the left.
                label.Position = new Vector2(fill.Size.Width / 2 + 1.5f * Menu.SpacingPixels, fill.Size.Height / 2);
            }
        }

        protected override void LoadContent()
        {
            base.LoadContent();

            // A font assigned through SpriteFont before content loads is kept, and "Fonts/Medium"
            // is only a fallback.
            if (label.Font == null)
            {
                label.Font = Game.Content.Load<SpriteFont>("Fonts/Medium");
            }
        }
        #endregion
    }
}
