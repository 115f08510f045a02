/*
 * Overlay base that keeps a controller of type T, which must support property-change notification.
 * Its protected constructor means only a subclass can create one.
 */
#region Using Directives

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using DalviLia.Framework.Forms;

using PrinoZa.GameLayer.Controllers;
using PrinoZa.GameLayer.Screens.Common;

#endregion
namespace PrinoZa.GameLayer.Screens
{
    public class ControllerOverlay<T>: Overlay where T : INotifyPropertyChanged
    {
        public T Controller { get; private set; }



        protected ControllerOverlay(T controller, Layer layer) : base (layer)
        {
            Controller = controller;
        }
    }
}
