/*
 * Pairs a store product with the sprite and color used to display it. Those three are fixed at
 * construction; only TapEffect can change afterwards, and it notifies when it does.
 */
using Microsoft.Xna.Framework;
using PrinoZa.Entities;
using DalviLia.Framework.Graphics;
using DalviLia.Framework.Store;

namespace PrinoZa.Grid.Models
{
    class InAppProductModel : ChangeNotifier
    {
        public InAppProduct InAppProduct { get; private set; }
        public Sprite Sprite { get; private set; }
        public Color Color { get; private set; }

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

        public InAppProductModel(InAppProduct inAppProduct, Sprite sprite, Color color, bool tapEffect)
        {
            InAppProduct = inAppProduct;
            Sprite = sprite;
            Color = color;
            // This goes through the setter, so passing true invokes OnPropertyChanged during
            // construction. Passing false matches the default and raises nothing.
            TapEffect = tapEffect;
        }
    }
}
