/*
 * A grid header whose model is the section name as a string. When the header is selected, the
 * containing Grid navigates to the section it was given, with true passed as the second argument.
 */
using DalviLia.Framework;
using DalviLia.Framework.Graphics;
using DalviLia.Framework.Forms;
using System;
using PrinoZa.Grid.Models;
using PrinoZa.Grid.Views;

namespace PrinoZa.Grid.Controllers
{
    public class HeaderController : SelectableController 
    {
        /// <summary>
        /// Type of view.
        /// </summary>
        public override Type ViewType
        {
            get { return typeof(GridHeader); }
        }

        /// <summary>
        /// The related grid.
        /// </summary>
        public IGridSection GridSection { get; private set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        public HeaderController(string name, IGridSection gridSection)
        {
            // The model is a plain string, and Bind reads it back as the header text.
            Model = name;

            GridSection = gridSection;
            Selected += OnSelected;
        }

        /// <summary>
        /// Requires the view's parent to be a DalviLia Grid. The cast result is used without a
        /// check.
        /// </summary>
        private void OnSelected(object sender, EventArgs eventArgs)
        {
            (View.Parent as DalviLia.Framework.Forms.Grid).Navigate(GridSection, true);
        }

        /// <summary>
        /// Binds the properties.
        /// </summary>
        protected override void Bind()
        {
            // There is no null check here, so the view must be a GridHeader whenever Bind runs.
            var itemView = View as GridHeader; 
            itemView.Name = Model as string;            
        }
    }
}
