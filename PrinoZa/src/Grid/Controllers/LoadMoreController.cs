/*
 * A fixed "Load more" grid entry built on the two-line binding. It owns its model from
 * construction and loads its icon texture the first time it is bound.
 */
using DalviLia.Framework;
using DalviLia.Framework.Graphics;
using DalviLia.Framework.Forms;
using PrinoZa.Grid.Models;
using PrinoZa.Grid.Views;


namespace PrinoZa.Grid.Controllers
{
    public class LoadMoreController : TwoLineItemController
    {
        /// <summary>
        /// The same instance is stored as Model. Setting Icon here later is therefore visible to
        /// the base Bind on every following bind.
        /// </summary>
        private TwoLineItemModel model;

        /// <summary>
        /// Constructor.
        /// </summary>
        public LoadMoreController()
        {
            model = new TwoLineItemModel(null, "Load more", null, ColorCollection.LoadingColor);
            Model = model;
        }

        /// <summary>
        /// Binds the properties.
        /// </summary>
        protected override void Bind()
        {
            // The content manager can only be reached through View.ScreenManager. The icon is
            // therefore loaded during Bind, once, when it is first missing.
            base.Bind();
            if (model.Icon == null)
            {
                model.Icon = new Sprite(View.ScreenManager.Game.Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Menu/Common/LoadMore"));
            }            
        }
    }
}
