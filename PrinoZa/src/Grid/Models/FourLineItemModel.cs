/*
 * Extends the three-line tile model with a second description string. Listeners are notified only
 * when that text actually changes.
 */
using Microsoft.Xna.Framework;
using DalviLia.Framework.Graphics;

namespace PrinoZa.Grid.Models
{
    public class FourLineItemModel : ThreeLineItemModel
    {
        private string description2;

        public string Description2
        {
            get
            {
                return description2;
            }
            set
            {
                if (description2 != value)
                {
                    description2 = value;
                    OnPropertyChanged();
                }
            }
        }

        public FourLineItemModel()
        {
        }

        public FourLineItemModel(Sprite texture, string line1, string line2, string description1, string description2, Color backgroundColor) : base(texture, line1, line2, description1, backgroundColor)
        {
            // Assigning the field directly bypasses the setter, so construction raises no change
            // event. The remaining values go through the base constructor chain.
            this.description2 = description2;
        }
    }
}
