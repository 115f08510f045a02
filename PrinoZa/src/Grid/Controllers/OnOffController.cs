/*
 * Connects an on/off toggle tile to its model in both directions. Bind copies the model into the
 * view, and the view's ValueChanged event copies the toggled value back into the model.
 * Bind(UIElement) and Unbind(UIElement) attach and detach the tap and value handlers as a matching
 * pair.
 */
using System;

using Microsoft.Xna.Framework;

using DalviLia.Framework.Graphics;
using DalviLia.Framework.Forms;
using DalviLia.Framework.Input.Touch;

using PrinoZa.Grid.Models;
using PrinoZa.Grid.Views;

namespace PrinoZa.Grid.Controllers
{
    public class OnOffController : Controller
    {
        public override Type ViewType
        {
            get
            {
                return typeof(OnOffItem);
            }
        }

        protected override void Bind()
        {
            var tileView = View as OnOffItem;
            var onOffModel = Model as OnOffModel;

            if (tileView != null && onOffModel != null)
            {
                tileView.CheckRequirementsFunction = onOffModel.CheckRequirementsFunction;
                tileView.WideTileIcon.FillColor = onOffModel.BackgroundColor;
                // The model's Line2 is shown as text on the wide tile, while the view's own Line2
                // shows the state as "On" or "Off".
                tileView.WideTileIcon.Text = onOffModel.Line2;
                tileView.ButtonColor = onOffModel.ButtonColor;
                tileView.Line1 = onOffModel.Line1;
                tileView.Line2 = onOffModel.Value ? "On" : "Off";
                tileView.Value = onOffModel.Value;
                tileView.TapBehavior.Enabled = onOffModel.TapEffect;
            }
        }

        /// <summary>
        /// The view must be an OnOffItem, because the cast gives null otherwise and the
        /// ValueChanged subscription throws.
        /// </summary>
        protected override void Bind(UIElement view)
        {
            base.Bind(view);

            view.Tap += View_Tap;
            (view as OnOffItem).ValueChanged += View_ValueChanged;
        }

        /// <summary>
        /// Removes exactly the handlers Bind added, so a view that is bound again does not raise
        /// them twice.
        /// </summary>
        protected override void Unbind(UIElement view)
        {
            base.Unbind(view);

            view.Tap -= View_Tap;
            (view as OnOffItem).ValueChanged -= View_ValueChanged;
        }

        /// <summary>
        /// Taps are forwarded to the view, which handles the toggle itself and reports back through
        /// ValueChanged.
        /// </summary>
        void View_Tap(object sender, GestureEventArgs e)
        {
            var view = View as OnOffItem;

            if (view != null)
            {
                view.OnTap();
            }
        }

        /// <summary>
        /// Writes the view's new value back to the model, so the model stays current after the user
        /// toggles.
        /// </summary>
        void View_ValueChanged(object sender, EventArgs eventArgs)
        {
            var view = View as OnOffItem;
            var onOffModel = Model as OnOffModel;

            if (view != null && onOffModel != null)
            {
                onOffModel.Value = view.Value;
            }
        }
    }
}
