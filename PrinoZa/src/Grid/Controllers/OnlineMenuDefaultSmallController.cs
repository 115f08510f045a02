/*
 * Keeps the online status tile's state logic but draws it as a small tile that shows only colours
 * and the first line. Bind replaces the base Bind completely.
 */
using System;

using DalviLia.Framework.Forms;
using DalviLia.Framework.Input.Touch;

using PrinoZa.MenuLayer.Controllers;
using PrinoZa.Grid.Models;
using PrinoZa.Grid.Views;

namespace PrinoZa.Grid.Controllers
{
    public class OnlineMenuDefaultSmallController : OnlineMenuDefaultController
    {
        public override Type ViewType
        {
            get
            {
                return typeof(SmallItem);
            }
        }

        public OnlineMenuDefaultSmallController(MenuController controller, OnlineMenuDefaultController.ControllerType type) : base(controller, type)
        { }

        /// <summary>
        /// Does not call the base Bind, so the base icon loading and rotation setup never run for
        /// this tile. Both sprites are cleared, and only the colours, Line1 and tap state come from
        /// the model.
        /// </summary>
        protected override void Bind()
        {
            var tileView = View as SmallItem;
            var twoLineModel = Model as TwoLineItemModel;

            if (tileView != null && twoLineModel != null)
            {
                tileView.TileIcon.ImageSprite = null;
                tileView.TileIcon.IconSprite = null;
                tileView.TileIcon.IconColor = twoLineModel.IconColor;
                tileView.TileIcon.FillColor = twoLineModel.BackgroundColor;

                tileView.Line1 = twoLineModel.Line1;
                tileView.TapBehavior.Enabled = twoLineModel.TapEffect;
            }
        }
    }
}
