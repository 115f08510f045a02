/*
 * Adds a first description string to the two-line model; WideItemController shows it as the wide
 * tile's text. Listeners are notified only when the value differs.
 */
using Microsoft.Xna.Framework;
using PrinoZa.Entities;
using DalviLia.Framework.Graphics;

namespace PrinoZa.Grid.Models
{
    public class ThreeLineItemModel : TwoLineItemModel
    {
        private string description1;

        public string Description1
        {
            get
            {
                return description1;
            }
            set
            {
                if (description1 != value)
                {
                    description1 = value;
                    OnPropertyChanged();
                }
            }
        }

        public ThreeLineItemModel()
        {
        }

        /// <summary>
        /// This constructor takes no icon color, so the base chain falls back to the shorthand that
        /// sets the icon color to white.
        /// </summary>
        public ThreeLineItemModel(Sprite texture, string line1, string line2, string description1, Color backgroundColor) : base(texture, line1, line2, backgroundColor)
        {
            this.description1 = description1;
        }
    }
}
