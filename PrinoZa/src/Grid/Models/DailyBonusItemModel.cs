/*
 * Adds an Active flag to the four-line tile model. Like the other setters, it raises a change
 * notification only when the new value differs from the stored one.
 */
using Microsoft.Xna.Framework;
using DalviLia.Framework.Graphics;

namespace PrinoZa.Grid.Models
{
    public class DailyBonusItemModel : FourLineItemModel
    {
        private bool active;

        public bool Active
        {
            get
            {
                return active;
            }
            set
            {
                if (active != value)
                {
                    active = value;
                    OnPropertyChanged();
                }
            }
        }

        public DailyBonusItemModel()
        {
        }

        public DailyBonusItemModel(Sprite texture, string line1, string line2, string description1, string description2, Color backgroundColor, bool active) : base(texture, line1, line2, description1, description2, backgroundColor)
        {
            // The field is written directly, so building the model fires no change notification
            // for Active.
            this.active = active;
        }
    }
}
