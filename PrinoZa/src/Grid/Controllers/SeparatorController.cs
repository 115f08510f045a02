/*
 * Binds a string, used as its Model, to a grid separator view as its name.
 */
using System;

using DalviLia.Framework;
using DalviLia.Framework.Forms;
using DalviLia.Framework.Input.Touch;

using PrinoZa.Grid.Models;
using PrinoZa.Grid.Views;

namespace PrinoZa.Grid.Controllers
{
    public class SeparatorController : SelectableController
    {
        public override Type ViewType
        {
            get
            {
                return typeof(GridSeparator);
            }
        }

        public SeparatorController(string name)
        {
            Model = name;
        }

        /// <summary>
        /// The view must be a GridSeparator, or this throws. A Model that is not a string sets the
        /// name to null.
        /// </summary>
        protected override void Bind()
        {
            var gridSeparator = View as GridSeparator;
            gridSeparator.Name = Model as string;
        }
    }
}
