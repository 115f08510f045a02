using System;
using PrinoZa.Grid.Views;
using DalviLia.Framework.Forms;

namespace PrinoZa.Grid.Controllers
{
    /// <summary>
    /// Shows a section title; the model is the title string.
    /// </summary>
    public class TitleController : Controller
    {
        /// <summary>
        /// Gets the type of the view.
        /// </summary>
        /// <value>The type of the view.</value>
        public override Type ViewType
        {
            get
            {
                return typeof(GridTitle);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TitleController"/> class.
        /// </summary>
        /// <param name="name">Name.</param>
        public TitleController(string name)
        {
            Model = name;
        }

        /// <summary>
        /// Binds this instance.
        /// </summary>
        protected override void Bind()
        {
            GridTitle gridTitle = View as GridTitle;
            // Assumes the view is a GridTitle; a different view type throws here.
            gridTitle.Name = Model as string;
        }
    }
}
