/*
 * Two-line tile model with a Rotating flag that notifies when it changes. The full constructor
 * writes the flag directly, so no notification fires; the parameterless constructor leaves it
 * false.
 */
using Microsoft.Xna.Framework;
using PrinoZa.Entities;
using DalviLia.Framework.Graphics;

namespace PrinoZa.Grid.Models
{
    public class RotatingItemModel : TwoLineItemModel
    {
        private bool rotating;

        public bool Rotating
        {
            get
            {
                return rotating;
            }
            set
            {
                if (rotating != value)
                {
                    rotating = value;
                    OnPropertyChanged();
                }
            }
        }

        public RotatingItemModel()
        {
        }

        public RotatingItemModel(Sprite texture, string line1, string line2, Color backgroundColor, bool rotating) : base(texture, line1, line2, backgroundColor)
        {
            this.rotating = rotating;
        }
    }
}
