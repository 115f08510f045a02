/*
 * A translucent black bar that shows a tooltip image at its left and up to two centered lines of
 * text beside it. All sizes are scaled from a reference width of 800 by the content resolution
 * width. The constructor stores the scaled height in a static property, and Initialize sets the
 * scaled 330x42 size and lays out the image and text. LoadContent supplies the sprite and the
 * font, and TooltipChanged is raised only when the text actually changes.
 */
using NotifyPropertyChanged =PrinoZa.Entities.ChangeNotifier;
using DalviLia.Framework.Forms;

namespace PrinoZa.MenuLayer.Screens.Common
{
    /// <summary>
    ///     Displays an informative tooltip.
    /// </summary>
    public class TooltipControl : Bar
    {
        /// <summary>
        ///     The height of the tooltip at the reference resolution.
        /// </summary>
        public const int TooltipHeight = 42;

        /// <summary>
        ///     Gets the pixel spacing for the height of the tooltip.
        /// </summary>
        public static float TooltipHeightPixels { get; private set; }

        PictureBox pictureBox;
        Label textBox;

        /// <summary>
        ///     Gets or sets the tooltip's text.
        /// </summary>
        public string TooltipText
        {
            get
            {
                return textBox.Text;
            }
            set
            {
                // Assigning the text it already holds does nothing and raises no event.
                if (textBox.Text != value)
                {
                    textBox.Text = value;

                    if (TooltipChanged != null)
                    {
                        TooltipChanged(this, System.EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        ///     Occurs when the tooltip's text changes.
        /// </summary>
        public event System.EventHandler TooltipChanged;

        /// <summary>
        ///     Constructs a new instance of the <see cref="TooltipControl" /> class.
        /// </summary>
        public TooltipControl(ScreenManager screenManager)
            : base(screenManager)
        {
            // The value is static, so every new tooltip overwrites it. A content width of 1600
            // gives a factor of 2 and a height of 84.
            TooltipHeightPixels = TooltipHeight * ScreenManager.ContentResolution.Width / 800f;

            TintColor = Microsoft.Xna.Framework.Color.Black;
            Opacity = 0.55f;

            pictureBox = new PictureBox(ScreenManager);
            pictureBox.HorizontalAlignment = HorizontalAlignment.Center;
            pictureBox.VerticalAlignment = VerticalAlignment.Center;
            Controls.Add(pictureBox);

            textBox = new Label();
            // Text beyond two lines is limited by the label itself.
            textBox.MaxLines = 2;
            textBox.HorizontalAlignment = HorizontalAlignment.Center;
            textBox.VerticalAlignment = VerticalAlignment.Center;
            Controls.Add(textBox);
        }

        public override void Initialize()
        {
            base.Initialize();

            var factor = ScreenManager.ContentResolution.Width / 800f;
            // At a content width of 800 the bar is 330x42; at 1600 it is 660x84.
            Size = (Size)new Microsoft.Xna.Framework.Vector2(330 * factor, TooltipHeight * factor);

            // The image is centered in a square as tall as the bar at its left end.
            pictureBox.Position = new Microsoft.Xna.Framework.Vector2(Size.Height / 2, Size.Height / 2);
            // X is the midpoint between the image's right edge and the bar's right edge. At factor
            // 1, with the image at 21 and 30 wide, that is (330 + 21 + 15) / 2 = 183. Y is pushed
            // below the center by the menu margin.
            textBox.Position = new Microsoft.Xna.Framework.Vector2(
                (Size.Width + pictureBox.Position.X + pictureBox.Size.Width / 2) / 2,
                Size.Height / 2 + Menu.MarginPixels);
            // The cast truncates. At factor 1 this is 330 - 42 - margin, which leaves out the
            // square used by the image.
            textBox.MaxWidth = (int) (Size.Width - Size.Height - Menu.MarginPixels);
        }

        protected override void LoadContent()
        {
            base.LoadContent();
            // The image's size comes from this sprite, and the text layout in Initialize reads
            // that size.
            pictureBox.BackgroundImage = new DalviLia.Framework.Graphics.Sprite(Game.Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Menu/Common/Tooltip"));
            textBox.Font = Game.Content.Load<Microsoft.Xna.Framework.Graphics.SpriteFont>("Fonts/Small");
        }
    }
}
