/*
 * Builds a grid menu of actions for a single sheet and keeps it in step with a
 * SheetDetailsMenuController. The constructor creates one item controller and model per action,
 * wires each Selected event to the matching controller call, and subscribes to the controller's
 * PropertyChanged. LoadContent later attaches the icon sprites to those same models. Each property
 * change hands a rebuild to the draw dispatcher. The rebuild clears the grid and adds a "Sheet"
 * section and, when needed, a "Manage" section, choosing items from the controller's Editable,
 * LeaderboardAvailable, RatingAvailable, Deletable and Uploadable flags.
 */
using System;
using System.Collections.Generic;
using PrinoZa.Grid;
using PrinoZa.Grid.Controllers;
using PrinoZa.Grid.Models;
using DalviLia.Framework.Forms;
using DalviLia.Framework.Graphics;
using PrinoZa.MenuLayer.Controllers;
using Microsoft.Xna.Framework;
using DalviLia.Framework.Threading;

namespace PrinoZa.MenuLayer.Screens
{
    public class SheetDetailsMenuScreen : GridMenuScreen<SheetDetailsMenuController>
    {
        #region Labels
        /// <summary>
        /// The rating and author models are kept in fields because the rebuild rewrites their
        /// description lines on every property change.
        /// </summary>
        private FourLineItemModel ratingModel;
        private ThreeLineItemModel authorModel;
        #endregion

        #region Controllers
        private TwoLineItemController playController;
        private TwoLineItemController editController;
        private SheetDetailRatingItemController ratingController;
        private TwoLineItemController leaderboardController;
        private LabelItemController authorController;
        private TwoLineItemController deleteController;
        private TwoLineItemController uploadController;
        #endregion

        #region Properties
        public override string Title
        {
            get { return "Sheet details"; }
        }
        #endregion

        #region Constructor
        public SheetDetailsMenuScreen(SheetDetailsMenuController controller, Layer layer)
            : base(controller, layer)
        {
            // Every item keeps its own model; the icons are set in LoadContent and the rating and
            // author values in Controller_PropertyChanged.
            playController = new TwoLineItemController();
            playController.Model = new TwoLineItemModel(null, "Play", "Pick a song", ColorCollection.GetBackgroundColor(11));
            playController.Selected += PlayController_Selected;

            editController = new TwoLineItemController();
            editController.Model = new TwoLineItemModel(null, "Edit", "Open the editor", ColorCollection.GetBackgroundColor(5));
            editController.Selected += EditController_Selected;

            ratingModel = new FourLineItemModel(null, "Rating", null, null, null, ColorCollection.GetBackgroundColor(1));
            // Rating and author are display items, so their tap effect is switched off; the rating
            // item still gets its own SheetDetailRatingItemController.
            ratingModel.TapEffect = false;
            ratingController = new SheetDetailRatingItemController();
            ratingController.Model = ratingModel;

            leaderboardController = new TwoLineItemController();
            leaderboardController.Model = new TwoLineItemModel(null, "Leaderboard", "Best scores", ColorCollection.GetBackgroundColor(6));
            leaderboardController.Selected += LeaderboardController_Selected;

            authorModel = new ThreeLineItemModel(null, "Author", null, null, ColorCollection.GetBackgroundColor(0));
            authorModel.TapEffect = false;
            authorController = new LabelItemController();
            authorController.Model = authorModel;
            authorController.Selected += AuthorController_Selected;

            deleteController = new TwoLineItemController();
            deleteController.Model = new TwoLineItemModel(null, "Delete", "Remove from device", ColorCollection.GetBackgroundColor(2));
            deleteController.Selected += DeleteController_Selected;

            uploadController = new TwoLineItemController();
            uploadController.Model = new TwoLineItemModel(null, "Upload", "Share with others", ColorCollection.GetBackgroundColor(10));
            uploadController.Selected += UploadController_Selected;

            // Subscribed last, so every item controller it adds to the grid already exists when a
            // change arrives.
            Controller.PropertyChanged += Controller_PropertyChanged;
        }
        #endregion

        #region XNA LifeCycle
        /// <summary>
        /// Icons are loaded through Game.Content only here, so they stay null until content loads.
        /// Each model is reached through OneLineItemModel to set its Icon.
        /// </summary>
        protected override void LoadContent()
        {
            base.LoadContent();

            (playController.Model as OneLineItemModel).Icon = new Sprite(Game.Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>(@"Menu/SheetDetailsMenu/PlayDetails"));
            (editController.Model as OneLineItemModel).Icon = new Sprite(Game.Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>(@"Menu/SheetDetailsMenu/EditDetails"));
            (ratingController.Model as OneLineItemModel).Icon = new Sprite(Game.Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>(@"Menu/SheetDetailsMenu/RatingDetails"));
            (leaderboardController.Model as OneLineItemModel).Icon = new Sprite(Game.Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>(@"Menu/SheetDetailsMenu/LeaderboardDetails"));
            (authorController.Model as OneLineItemModel).Icon = new Sprite(Game.Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>(@"Menu/SheetDetailsMenu/AuthorDetails"));
            (deleteController.Model as OneLineItemModel).Icon = new Sprite(Game.Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>(@"Menu/SheetDetailsMenu/DeleteDetails"));
            (uploadController.Model as OneLineItemModel).Icon = new Sprite(Game.Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>(@"Menu/SheetDetailsMenu/UploadDetails"));
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Rebuilds every section from scratch, so items whose flag has turned off drop out on the
        /// next change. In the "Sheet" section, Play and Author are always present; Edit,
        /// Leaderboard and Rating appear in that order between them when their flags are set.
        /// </summary>
        private void Controller_PropertyChanged()
        {
            List<Controller> sectionControllers = new List<Controller>();
            List<Controller> manageControllers = new List<Controller>();

            sectionControllers.Add(playController);

            if (Controller.Editable)
                sectionControllers.Add(editController);

            if (Controller.LeaderboardAvailable)
                sectionControllers.Add(leaderboardController);

            if (Controller.RatingAvailable)
            {
                sectionControllers.Add(ratingController);

                // RatingAvailable needs SheetDescription to be set, because it is read here
                // without a null check. For example, RatingCount 12 and Rating 3.96 show "12
                // ratings" and "4.0".
                ratingModel.Description1 = Controller.SheetDescription.RatingCount + " ratings";
                ratingModel.Description2 = Controller.SheetDescription.Rating.ToString("0.0");
            }

            sectionControllers.Add(authorController);
            // Unlike the rating lines, the author line allows for a missing description and then
            // shows no name.
            authorModel.Description1 = (Controller.SheetDescription == null) ? null : Controller.SheetDescription.AuthorName;

            if (Controller.Deletable)
                manageControllers.Add(deleteController);

            if (Controller.Uploadable)
                manageControllers.Add(uploadController);

            // The old sections are cleared first, so repeated changes replace the layout instead
            // of appending to it.
            Grid.Sections.Clear();
            Grid.Sections.Add(new GridSection("Sheet", sectionControllers));

            // The "Manage" section is added only when Delete or Upload applies, so a sheet that
            // allows neither shows just "Sheet".
            if (manageControllers.Count > 0)
                Grid.Sections.Add(new GridSection("Manage", manageControllers));
        }

        
        #endregion

        #region Controller Events
        private void PlayController_Selected(object sender, EventArgs e)
        {
            Controller.OnPlaySelected();
        }

        /// <summary>
        /// The async handlers await the controller's task. Because they are async void, an
        /// exception from that task is raised on the captured context and not returned to the item.
        /// </summary>
        private async void EditController_Selected(object sender, EventArgs e)
        {
            await this.Controller.OnEditSelected();
        }

        private void LeaderboardController_Selected(object sender, EventArgs e)
        {
            Controller.OnLeaderboardSelected();
        }

        private void AuthorController_Selected(object sender, EventArgs e) { }

        private async void DeleteController_Selected(object sender, EventArgs e)
        {
            await this.Controller.OnDeleteSelected();
        }

        private async void UploadController_Selected(object sender, EventArgs e)
        {
            await this.Controller.OnUploadSelected();
        }
        #endregion

        #region Message Events
        /// <summary>
        /// Runs the rebuild at once on the calling thread, without going through the dispatcher.
        /// </summary>
        private void Controller_PropertyChangedImmediate(object sender, EventArgs args)
        {
            Controller_PropertyChanged();
        }
        private void Controller_PropertyChanged(object sender, EventArgs args)
        {
            // Queues the parameterless rebuild on the draw dispatcher, so Grid.Sections is only
            // changed there, whatever thread raised the event.
            Dispatcher.BeginInvoke(DispatcherType.Draw, Controller_PropertyChanged);
        }
        #endregion
    }
}
