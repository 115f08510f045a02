/*
 * Root of the tile model chain. It holds an icon, icon color, first line, background color and tap
 * flag, and each setter calls OnPropertyChanged only when the new value differs from the stored
 * one. The two-, three- and four-line models, and the daily bonus and rotating ones, add fields
 * the same way. Their constructors write fields directly, so building one of them never notifies.
 */
using Microsoft.Xna.Framework;
using PrinoZa.Entities;
using DalviLia.Framework.Graphics;

namespace PrinoZa.Grid.Models
{
    public class OneLineItemModel : ChangeNotifier
    {
        private Sprite icon;

        public Sprite Icon
        {
            get
            {
                return icon;
            }
            set
            {
                if (icon != value)
                {
                    icon = value;
                    OnPropertyChanged();
                }
            }
        }

        private Color iconColor;

        public Color IconColor
        {
            get
            {
                return iconColor;
            }

            set
            {
                if (iconColor != value)
                {
                    iconColor = value;
                    OnPropertyChanged();
                }
            }
        }

        private string line1;

        public string Line1
        {
            get
            {
                return line1;
            }
            set
            {
                if (line1 != value)
                {
                    line1 = value;
                    OnPropertyChanged();
                }
            }
        }

        private Color backgroundColor;

        public Color BackgroundColor
        {
            get
            {
                return backgroundColor;
            }
            set
            {
                if (backgroundColor != value)
                {
                    backgroundColor = value;
                    OnPropertyChanged();
                }
            }
        }

        private bool tapEffect;

        public bool TapEffect
        {
            get
            {
                return tapEffect;
            }
            set
            {
                if (tapEffect != value)
                {
                    tapEffect = value;
                    OnPropertyChanged();
                }
            }
        }

        public OneLineItemModel()
        {
            // Tap feedback defaults to on. The other constructors chain here through this(), so
            // every model built through them starts with TapEffect true.
            tapEffect = true;
        }

        /// <summary>
        /// Shorthand that uses white as the icon color.
        /// </summary>
        public OneLineItemModel(Sprite texture, string line1, Color backgroundColor) : this(texture, line1, backgroundColor, Color.White)
        {
        }

        /// <summary>
        /// Chaining to this() sets tapEffect to true before the fields below are written.
        /// </summary>
        public OneLineItemModel(Sprite texture, string line1, Color backgroundColor, Color iconColor) : this()
        {
            icon = texture;
            this.line1 = line1;
            this.backgroundColor = backgroundColor;
            this.iconColor = iconColor;
        }
    }
}
