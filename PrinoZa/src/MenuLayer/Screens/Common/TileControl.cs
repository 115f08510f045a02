/*
 * A selectable tile built from a translucent black background bar, an inset icon control and a
 * title text box, with a tap behavior added after them. The constructor creates the children, and
 * each size change resizes the background to the whole tile and the icon to the tile minus the
 * menu margin on every side. Initialize places the icon at that same margin and the title at the
 * menu spacing, and LoadContent assigns the title font.
 */
using PrinoZa.MenuLayer.Controllers.Corners;
using DalviLia.Framework.Forms;
using NotifyPropertyChanged =PrinoZa.Entities.ChangeNotifier;
using System;

namespace PrinoZa.MenuLayer.Screens.Common
{
    /// <summary>
    ///     Represents a tile.
    /// </summary>
    public class TileControl : UIElement
    {
        /// <summary>
        ///     Gets the control that handles taps.
        /// </summary>
        public TapBehavior TapBehavior { get; private set; }

        Bar background;

        /// <summary>
        ///     Gets the control that represents the icon.
        /// </summary>
        public TileIconControl TileIcon { get; private set; }

        TextBox textBox;

        /// <summary>
        ///     Gets or sets the tile's title.
        /// </summary>
        public string Title { get { return textBox.Text; } set { textBox.Text = value; } }

        /// <summary>
        ///     Constructs a new instance of the <see cref="TileControl" /> class.
        /// </summary>
        public TileControl()
        {
            Selectable = true;

            background = new Bar(ScreenManager);
            background.TintColor = Microsoft.Xna.Framework.Color.Black;
            background.Opacity = 0.55f;
            Controls.Add(background);

            TileIcon = new TileIconControl(ScreenManager);
            TileIcon.Opacity = 0.85f;
            Controls.Add(TileIcon);

            textBox = new TextBox(ScreenManager);
            Controls.Add(textBox);

            TapBehavior = new TapBehavior(this);
            Controls.Add(TapBehavior);

            // The handler is attached only after the children exist because it resizes them; no
            // child layout happens until the tile's size changes.
            SizeChanged += OnSizeChanged;
        }
        
        void OnSizeChanged(object sender, EventArgs eventArgs)
        {
            background.Size = Size;
            // Shrinks the icon by one margin on each side, so a 200x150 tile with a margin of 4
            // gets a 192x142 icon.
            TileIcon.Size = (Size)new Microsoft.Xna.Framework.Vector2(Size.Width - 2 * Menu.MarginPixels, Size.Height - 2 * Menu.MarginPixels);
        }

        protected override void LoadContent()
        {
            base.LoadContent();
            // The title has no font until content loads, so it cannot be drawn before this call.
            textBox.Font = Game.Content.Load<Microsoft.Xna.Framework.Graphics.SpriteFont>("Fonts/Medium");
        }

        public override void Initialize()
        {
            base.Initialize();

            // Matches the inset used in OnSizeChanged, which leaves an equal border around the
            // icon.
            TileIcon.Position = new Microsoft.Xna.Framework.Vector2(Menu.MarginPixels, Menu.MarginPixels);
            // The title is placed by the spacing value rather than the margin, so it can sit over
            // the icon area.
            textBox.Position = new Microsoft.Xna.Framework.Vector2(Menu.SpacingPixels, Menu.SpacingPixels);
        }
    }
}
