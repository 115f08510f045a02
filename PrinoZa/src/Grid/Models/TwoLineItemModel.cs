/*
 * Adds a second text line to the one-line model. SongItemController copies Line1 and Line2 from it
 * into a GridItem.
 */
using Microsoft.Xna.Framework;
using PrinoZa.Entities;
using DalviLia.Framework.Graphics;

namespace PrinoZa.Grid.Models
{
    public class TwoLineItemModel : OneLineItemModel
    {
        private string line2;

        public string Line2
        {
            get
            {
                return line2;
            }
            set
            {
                if (line2 != value)
                {
                    line2 = value;
                    OnPropertyChanged();
                }
            }
        }

        public TwoLineItemModel()
        {
        }

        /// <summary>
        /// The four-argument form leaves the icon color white through the base chain. The
        /// five-argument form below passes a custom icon color on instead.
        /// </summary>
        public TwoLineItemModel(Sprite texture, string line1, string line2, Color backgroundColor) : base(texture, line1, backgroundColor)
        {
            this.line2 = line2;
        }

        public TwoLineItemModel(Sprite texture, string line1, string line2, Color backgroundColor, Color iconColor) : base(texture, line1, backgroundColor, iconColor)
        {
            this.line2 = line2;
        }
    }
}
