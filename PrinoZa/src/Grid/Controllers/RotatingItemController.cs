/*
 * Adds a rotation flag on top of the two-line tile binding.
 */
using System;

using DalviLia.Framework.Forms;

using PrinoZa.Grid.Models;
using PrinoZa.Grid.Views;

namespace PrinoZa.Grid.Controllers
{
    public class RotatingItemController : TwoLineItemController
    {
        public override Type ViewType
        {
            get
            {
                return typeof(RotatingItem);
            }
        }

        protected override void Bind()
        {
            // The base Bind fills the shared two-line fields first.
            base.Bind();

            var rotatingView = View as RotatingItem;
            var rotatingModel = Model as RotatingItemModel;

            if (rotatingView != null)
            {
                // Rotation is turned off for any model that is not a RotatingItemModel, so a
                // reused view stops spinning.
                rotatingView.Rotating = rotatingModel != null && rotatingModel.Rotating;
            }
        }
    }
}
